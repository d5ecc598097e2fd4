/*
 * Equipment view with a serialized scroll list; closing adds nothing beyond the base view.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEquipView : UIBaseView
{
    public static string VIEW_NAME = "UIEquipView";
    
    [SerializeField]
    private ScrollRect _scrollList;

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
    }
}
