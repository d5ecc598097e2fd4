/*
 * Hosts the mission pages and handles the mission manager's award results. It subscribes to five
 * MissionManager events when opening and removes the same handlers when closing, so results are
 * handled only while the view is open. The claim-all buttons send a batch request per mission
 * type. The result handlers hide the waiting indicator a successful request showed, refresh every
 * page and, on success, show the awards gained. Display refreshes all pages and selects the
 * default tab.
 */
using Common;
using System;
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMissionView : UIBaseView
{
    public const string VIEW_NAME = "UIMissionView";
    public UIMissionPage[] m_Pages;
    public Toggle m_DefaultToggle;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Each subscription here has a matching removal in DoCloseStart, and any new event must be
        // added in both places.
        Singleton<MissionManager>.Instance.OnTakeMissionAward += OnTakeMissionAward;
        Singleton<MissionManager>.Instance.OnTakeWeeklyMissionPointAward += OnTakeWeeklyMissionPointAward;
        Singleton<MissionManager>.Instance.OnTakeDailyMissionPointAward += OnTakeDailyMissionPointAward;
        Singleton<MissionManager>.Instance.OnNotifyMissionsReset += OnNotifyMissionsReset;
        Singleton<MissionManager>.Instance.OnBatchTakeMissionAward += OnBatchTakeMissionAward;
    }
    

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        Singleton<MissionManager>.Instance.OnTakeMissionAward -= OnTakeMissionAward;
        Singleton<MissionManager>.Instance.OnTakeWeeklyMissionPointAward -= OnTakeWeeklyMissionPointAward;
        Singleton<MissionManager>.Instance.OnTakeDailyMissionPointAward -= OnTakeDailyMissionPointAward;
        Singleton<MissionManager>.Instance.OnNotifyMissionsReset -= OnNotifyMissionsReset;
        Singleton<MissionManager>.Instance.OnBatchTakeMissionAward -= OnBatchTakeMissionAward;
    }

    /// <summary>
    /// Shows the hint for the code and refreshes first. On success, it gathers every award name of
    /// every claimed define into one pooled list for a single popup; for example, two defines with
    /// two and one awards give three names.
    /// </summary>
    private void OnBatchTakeMissionAward(MissionManager arg1, int Code, MissionDefine[] Defines)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        RefreshData();

        if(Code == 0)
        {
            var list = ListPool<string>.Instance.Rent();

            for (int i = 0; i < Defines.Length; i++)
            {
                for (int j = 0; j < Defines[i].Awards.Length; j++)
                {
                    list.Add(Defines[i].Awards[j]);
                }
            }
            UIAwardView.ShowAwardView(list, Language.GetAward);

            ListPool<string>.Instance.Return(list);
        }
    }

    void BatchTakeMissionAward(MissionType MT)
    {
        // A zero code means the request went out, and Waiting stays shown until
        // OnBatchTakeMissionAward hides it.
        var ErrorCode = MissionManager.Instance.BatchTakeMissionAward(MT);
        HintUtility.ShowHintAtErrorCode(ErrorCode);
        if (ErrorCode == 0)
        {
            Waiting.Show();
        }
    }

    /// <summary>
    /// Each of these button handlers claims every award of one mission type, with Chapter used for
    /// the PVE button.
    /// </summary>
    public void OnClickTakeAllPVE()
    {
        BatchTakeMissionAward(MissionType.Chapter);
    }
    public void OnClickTakeAllDayPoint()
    {
        BatchTakeMissionAward(MissionType.Daily);
    }
    public void OnClickTakeAllWeekPoint()
    {
        BatchTakeMissionAward(MissionType.Weekly);
    }

    private void OnNotifyMissionsReset(MissionManager arg1)
    {
        RefreshData();
    }

    /// <summary>
    /// Index is the point award tier that was claimed, and it picks which tier's awards the popup
    /// shows.
    /// </summary>
    private void OnTakeDailyMissionPointAward(MissionManager arg1, int Code, int Index)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        RefreshData();

        if (Code == 0)
        {
            UIAwardView.ShowAwardView(MissionManager.Instance.DailyMissionPointAwards[Index].Awards, Language.GetAward);
        }
    }

    private void OnTakeWeeklyMissionPointAward(MissionManager arg1, int Code, int Index)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        RefreshData();
        if (Code == 0)
        {
            UIAwardView.ShowAwardView(MissionManager.Instance.WeeklyMissionPointAwards[Index].Awards, Language.GetAward);
        }
    }

    /// <summary>
    /// Unlike the other result handlers, this one shows no hint and refreshes the pages only on
    /// success.
    /// </summary>
    private void OnTakeMissionAward(MissionManager arg1, int Code, MissionDefine define)
    {
        Waiting.Hide();
        if (Code == 0)
        {
            RefreshData();
        }
    }

    void RefreshData()
    {
        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].Refresh();
        }
    }

    public override void Display()
    {
        base.Display();
        // Pages are refreshed before the default toggle is set, so the tab it selects already
        // holds current data.
        RefreshData();
        m_DefaultToggle.isOn = true;
    }
}
