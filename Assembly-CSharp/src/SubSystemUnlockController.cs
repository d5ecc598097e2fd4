/*
 * Tracks the current player's function-unlock missions, opens the unlock progress view when one of
 * them gains progress, and blocks opening views tied to a mission that is not yet Finished or
 * Taken. Init hooks the view-open filter chain and the player-change event and collects records;
 * UnInit undoes both. A Progress change stores one pending record, and Check and CheckingShowView
 * decide when it is shown: if Check runs first it sets m_checking so the next change shows at
 * once, otherwise Check shows the stored record.
 */
using AppCore;
using System.Collections.Generic;
using AppCore.Utility;
using Common;
using Models;

public class SubSystemUnlockController : Singleton<SubSystemUnlockController>
{
    /// <summary>
    /// Records whose PropertyChanged is hooked to OnMissionChanged; ClearMissions unhooks each one
    /// before emptying the list.
    /// </summary>
    private readonly List<MissionRecord> m_missionRecords = new List<MissionRecord>();
    /// <summary>
    /// Pending record waiting for Check; only the first progress change is kept until it is shown.
    /// </summary>
    private MissionRecord m_currentMissionRecord;
    /// <summary>
    /// Set when Check found nothing pending, so the next progress change opens the view
    /// immediately.
    /// </summary>
    private bool m_checking;
    private SubSystemUnlockOpenViewFilter m_openViewFilter;

    public void Init()
    {
        m_openViewFilter = new SubSystemUnlockOpenViewFilter(this);
        UIViewManager.BeforeOpenViewFilterChain.AddFilter(m_openViewFilter);
        m_checking = false;
        Singleton<AppCore.PlayerManager>.Instance.OnMyPlayerChanged += OnMyPlayerChanged;
        Player myPlayer = Singleton<AppCore.PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            CollectMissions(myPlayer);
        }
    }

    public void UnInit()
    {
        ClearMissions();
        Singleton<AppCore.PlayerManager>.Instance.OnMyPlayerChanged -= OnMyPlayerChanged;
        Player myPlayer = Singleton<AppCore.PlayerManager>.Instance.MyPlayer;
        if (myPlayer != null)
        {
            myPlayer.MissionRecords.OnAdd -= OnMissionRecordAdd;
            myPlayer.MissionRecords.OnRemove -= OnMissionRecordRemove;
        }
        m_currentMissionRecord = null;
        m_checking = false;
        UIViewManager.BeforeOpenViewFilterChain.RemoveFilter(m_openViewFilter);
    }

    public void Check()
    {
        if (m_currentMissionRecord == null)
        {
            m_checking = true;
            return;
        }
        // Example: mission A gains progress before Check, so A is stored; Check then shows A and
        // clears the pending slot.
        ShowView(m_currentMissionRecord);
        m_currentMissionRecord = null;
    }

    private void ShowView(MissionRecord missionRecord)
    {
        (UIViewManager.ShowView("UISubsystemUnlockProgressView") as UISubsystemUnlockProgressView)?.SetMission(missionRecord, true);
    }

    private void OnMyPlayerChanged(AppCore.PlayerManager arg1, Player newVal, Player oldVal)
    {
        // The new player is collected first, then the old player's add and remove handlers are
        // detached.
        CollectMissions(newVal);
        if (oldVal != null)
        {
            oldVal.MissionRecords.OnAdd -= OnMissionRecordAdd;
            oldVal.MissionRecords.OnRemove -= OnMissionRecordRemove;
        }
    }

    private void CollectMissions(Player myPlayer)
    {
        if (myPlayer == null)
        {
            return;
        }
        // Clearing first unhooks records from any earlier player and drops a pending record.
        ClearMissions();
        foreach (var (_, missionRecord) in myPlayer.MissionRecords)
        {
            if (missionRecord.Define.Type == MissionType.UnlockFunctionSystem)
            {
                missionRecord.PropertyChanged += OnMissionChanged;
                m_missionRecords.Add(missionRecord);
            }
        }
        myPlayer.MissionRecords.OnAdd += OnMissionRecordAdd;
        myPlayer.MissionRecords.OnRemove += OnMissionRecordRemove;
    }

    private void OnMissionRecordRemove(IStrKeySyncDictionary bag, string name, object obj)
    {
        var missionRecord = (MissionRecord)obj;
        missionRecord.PropertyChanged -= OnMissionChanged;
        m_missionRecords.Remove(missionRecord);
    }

    private void OnMissionRecordAdd(IStrKeySyncDictionary bag, string name, object obj)
    {
        var missionRecord = (MissionRecord)obj;
        missionRecord.PropertyChanged += OnMissionChanged;
        m_missionRecords.Add(missionRecord);
    }

    private void ClearMissions()
    {
        foreach (var missionRecord in m_missionRecords)
        {
            missionRecord.PropertyChanged -= OnMissionChanged;
        }
        m_missionRecords.Clear();
        m_currentMissionRecord = null;
    }

    private void CheckingShowView()
    {
        if (m_checking)
        {
            // Reached right after OnMissionChanged stores a record, so the view gets that record
            // and the flag is reset.
            ShowView(m_currentMissionRecord);
            m_currentMissionRecord = null;
            m_checking = false;
        }
    }

    private void OnMissionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var mission = (MissionRecord)sender;
        switch (e.PropertyName)
        {
            case nameof(MissionRecord.Progress):
                // Further progress changes are ignored while a record is still pending.
                if (m_currentMissionRecord == null)
                {
                    m_currentMissionRecord = mission;
                    CheckingShowView();
                }
                break;
        }
    }

    /// <summary>
    /// Nested so it can read the controller's private record list.
    /// </summary>
    private class SubSystemUnlockOpenViewFilter : IBeforeOpenViewFilter
    {
        private readonly SubSystemUnlockController m_subSystemUnlockController;

        public SubSystemUnlockOpenViewFilter(SubSystemUnlockController subSystemUnlockController)
        {
            m_subSystemUnlockController = subSystemUnlockController;
        }

        public bool CanOpen(string viewName)
        {
            // The first record whose target view equals viewName decides; a view with no matching
            // record opens freely.
            foreach (var missionRecord in m_subSystemUnlockController.m_missionRecords)
            {
                if (missionRecord.Define.GoToViewAndParams == viewName)
                {
                    if (missionRecord.State == MissionState.Finished || missionRecord.State == MissionState.Taken)
                    {
                        // Save runs only when Add reports a new name, so reopening the same view
                        // does not write settings again.
                        if (Singleton<PlayerSettings>.Instance.Settings.ClickedNames.Add(missionRecord.DefineName))
                        {
                            Singleton<PlayerSettings>.Instance.Save();
                        }
                        return true;
                    }
                    HintUtility.ShowHint(Language.SubsystemIsUnlock);
                    return false;
                }
            }
            return true;
        }
    }
}
