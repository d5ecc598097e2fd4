using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PVE fail screen: the level and the score reached.
/// </summary>
public class UIPVEFailToPassLevelView : BasePveFightResultView
{
    public const string VIEW_NAME = "UIPVEFailToPassLevelView";

    [SerializeField]
    private Text _title;
    [SerializeField]
    private Text _score;

    public void RefreshData(PVELevel level, NotifyPVEModeSettleMsg msg)
    {
        _title.text = level.Title2;
        _score.text = msg.Score.ToString();
    }
}
