/*
 * Top-level card screen that passes its lifecycle on to the UICardPanel: opening subscribes the
 * panel, closing unsubscribes it, and each Display rebuilds the card grid.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UICardView : UIBaseView
{
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        m_CardPanel.Init();
    }


    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        m_CardPanel.Clear();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }

    public const string VIEW_NAME = "UICardView";

    public UICardPanel m_CardPanel;

    public override void Display()
    {
        base.Display();
        m_CardPanel.RefreshView();
    }
}
