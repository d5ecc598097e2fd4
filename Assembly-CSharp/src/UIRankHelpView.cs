/*
 * Help view with one tab per ranking kind. CustomAction turns on the Toggle whose GameObject name
 * equals Param (PAGE_STAR or PAGE_PASS) and turns the rest off; closing turns them all off.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;

public class UIRankHelpView : UIBaseView
{
    public const string VIEW_NAME = "UIRankHelpView";

    public const string PAGE_STAR = "togStar";
    public const string PAGE_PASS = "togPass";

    public GameObject m_pnlTypes;
    public override void CustomAction(string Param)
    {
        base.CustomAction(Param);
        // A Param that matches no toggle name leaves every tab off.
        foreach( var t in m_pnlTypes.GetComponentsInChildren<Toggle>() )
        {
            if (t.name == Param)
            {
                t.isOn = true;
            }
            else
            {
                t.isOn = false;
            }
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        foreach (var t in m_pnlTypes.GetComponentsInChildren<Toggle>())
        {
            t.isOn = false;
        }
    }
}
