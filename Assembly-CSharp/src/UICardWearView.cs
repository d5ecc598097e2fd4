/*
 * Slot-picking screen that initialises its UICardCarryBag when the view opens and clears it when
 * it closes; UICardInfoView hands the bag the card to wear.
 */
using Models;
using Common;
using UnityEngine.UI;
using UnityEngine;

public class UICardWearView : UIBaseView
{
    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        m_CarryBag.Clear();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        m_CarryBag.Init();
    }

    public const string VIEW_NAME = "UICardWearView";

    public UICardCarryBag m_CarryBag;
}
