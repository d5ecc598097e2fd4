/*
 * Box panel that shows the player's boxes in a fixed set of UIBoxItem slots. While the panel is
 * open it listens to BoxManager unlock/open results and to changes in the box collection. Each of
 * these events rebuilds every slot through RefreshData. Subscriptions are made in DoOpenStart and
 * removed in DoCloseStart, so the two must stay paired.
 */
using AppCore;
using Common;
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBoxView : UIBaseView
{
    public const string VIEW_NAME = "UIBoxView";

    /// <summary>
    /// The slot count is fixed by this array; boxes beyond its length are not shown.
    /// </summary>
    public UIBoxItem[] m_BoxItems;


    [SerializeField]
    private UIClickReportGuideStep _clickReportGuideStep = default;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        BoxManager.Instance.OnOpen += OnOpen;
        BoxManager.Instance.OnUnlock += OnUnlock;
        PlayerManager.Instance.MyPlayer.Boxes.OnItemChanged += OnItemChanged;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        BoxManager.Instance.OnOpen -= OnOpen;
        BoxManager.Instance.OnUnlock -= OnUnlock;
        PlayerManager.Instance.MyPlayer.Boxes.OnItemChanged -= OnItemChanged;
    }

    private void OnItemChanged(ILongKeySyncDictionary arg1, object arg2)
    {
        RefreshData();
    }

    /// <summary>
    /// Hides the waiting indicator UIBoxItem showed and redraws. On success it also shows the
    /// start-unlock hint and reports the guide step.
    /// </summary>
    private void OnUnlock(BoxManager arg1, int Code, long Id)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshData();
        if (Code == ErrorCode.Success)
        {
            HintUtility.ShowHint(Language.StartUnlock);
            _clickReportGuideStep.OnClickReport();
        }
    }

    /// <summary>
    /// arg5 is read only when the award type is Fragment.
    /// </summary>
    private void OnOpen(BoxManager arg1, int Code, long Id, BoxAwardDefine BAD, List<PropsCardFragmentDefine> arg5)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshData();
        if (Code == ErrorCode.Success)
        {
            // A fragment award shows the fragment list from arg5. Other awards use the standard award
            // view.
            if (BAD.Type == BoxAwardType.Fragment)
            {//宝箱获得的是碎片
                (UIViewManager.ShowView(UIFragmentAwardView.VIEW_NAME) as UIFragmentAwardView).RefreshView(arg5);
            }
            else
            {
                UIAwardView.ShowAwardView(BAD, Language.GetAward);
            }
        }
    }

    public override void Display()
    {
        base.Display();
        RefreshData();
    }

    /// <summary>
    /// Copies the boxes into a pooled list, noting whether any is Unlocking, and sorts them by Id,
    /// highest first. Slot i gets box i and the remaining slots get null. Example: Ids 3, 7, 5 with
    /// four slots gives 7, 5, 3, empty. The list goes back to the pool afterwards; the slots keep
    /// the Box references, not the list.
    /// </summary>
    private void RefreshData()
    {
        var List = ListPool<Box>.Instance.Rent();
        bool bIsHaveBoxUnlocking = false;
        foreach (var Box in PlayerManager.Instance.MyPlayer.Boxes)
        {
            if (Box.Value.State == BoxState.Unlocking)
            {
                bIsHaveBoxUnlocking = true;
            }
            List.Add(Box.Value);
        }

        List.Sort((Box x, Box y) =>
        {
            var a = y.Id.CompareTo(x.Id);
            return a;
        });

        for (int i = 0; i < m_BoxItems.Length; i++)
        {
            if (i < List.Count)
            {
                m_BoxItems[i].Refresh(List[i], bIsHaveBoxUnlocking);
            }
            else
            {
                m_BoxItems[i].Refresh(null, bIsHaveBoxUnlocking);
            }
        }

        ListPool<Box>.Instance.Return(List);
    }
}
