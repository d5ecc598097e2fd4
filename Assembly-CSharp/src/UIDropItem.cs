/*
 * Fills one drop-list row from a DropScheme: a must-drop label or a probability label, an icon
 * built from the type and the first value, and an owned/limit count for limited drops.
 */
using Models;

public class UIDropItem : BaseDropItem
{
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Text _dropProbability;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Text _dropCount;

    public void Refresh(DropScheme dropScheme)
    {
        // A probability of 100 or more counts as a guaranteed drop.
        if (dropScheme.Probability>=100)
        {
            _dropProbability.text = Language.MustDropAward;
        }
        else
        {
            _dropProbability.text = Language.Probability;
        }
        var itemName = dropScheme.Values!=null&& dropScheme.Values.Length>0?dropScheme.Values[0]:null;
        SetIcon(new DropIconParam() {Type = dropScheme.Type, ItemName = itemName});
        if (dropScheme.LimitAmount>0)
        {
            // The count is only 0 or 1 because it tests ownership alone; for example, an owned
            // item with a limit of 3 shows "1/3".
            var count = AppCore.PlayerManager.Instance.MyPlayer.ChapterElements.ContainsKey(itemName) ? 1 : 0;
            _dropCount.text = string.Format("{0}/{1}",count,dropScheme.LimitAmount);
            _dropCount.enabled = true;
        }
        else
        {
            _dropCount.enabled = false;
        }
        
    }
}
