/*
 * Shows a completion hint when a main or side guide mission of the current player reaches the
 * Finished state. The watched records are kept in a list, each with a PropertyChanged handler, and
 * the player's mission dictionary is followed through its add and remove events so the list stays
 * in step. On a player change the list is rebuilt for the new player and the old player's
 * dictionary events are detached, while UnInit clears the list and detaches the current player's
 * events.
 */
using AppCore;
using AppCore.Utility;
using Common;
using Models;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// 新手引导任务控制器
/// </summary>
public class GuideMissionsController : Singleton<GuideMissionsController>
{
    public void Init()
    {
        // 监听玩家切换
        PlayerManager.Instance.OnMyPlayerChanged += OnMyPlayerChanged;

        // A player may already exist when Init runs, so its missions are collected now instead of
        // waiting for the next change event.
        Player myPlayer = PlayerManager.Instance.MyPlayer;
        if (myPlayer != null)
        {
            CollectMissions(myPlayer);
        }
    }

    public void UnInit()
    {
        ClearMissions();

        // 解除监听
        PlayerManager.Instance.OnMyPlayerChanged -= OnMyPlayerChanged;
        Player myPlayer = PlayerManager.Instance.MyPlayer;
        if (myPlayer != null)
        {
            myPlayer.MissionRecords.OnAdd -= OnMissionRecordAdd;
            myPlayer.MissionRecords.OnRemove -= OnMissionRecordRemove;
        }
    }

    private void OnMyPlayerChanged(PlayerManager arg1, Player newVal, Player oldVal)
    {
        CollectMissions(newVal);

        if (oldVal != null)
        {
            oldVal.MissionRecords.OnAdd -= OnMissionRecordAdd;
            oldVal.MissionRecords.OnRemove -= OnMissionRecordRemove;
        }
    }

    /// <summary>
    /// Only MainGuide and SideGuide missions are watched, so only their completion shows a hint. A
    /// null player is ignored.
    /// </summary>
    private void CollectMissions(Player myPlayer)
    {
        if (myPlayer == null)
        {
            return;
        }
        // Clearing first detaches the handlers from records of an earlier collection, so they are
        // not watched twice when collecting runs again.
        ClearMissions();
        foreach (var (key, missionRecord) in myPlayer.MissionRecords)
        {
            if (missionRecord.Define.Type == MissionType.MainGuide || missionRecord.Define.Type == MissionType.SideGuide)
            {
                missionRecord.PropertyChanged += OnMissionChanged;
                missionRecords.Add(missionRecord);
            }
        }
        myPlayer.MissionRecords.OnAdd += OnMissionRecordAdd;
        myPlayer.MissionRecords.OnRemove += OnMissionRecordRemove;
    }

    private void OnMissionRecordRemove(IStrKeySyncDictionary bag, string name, object obj)
    {
        MissionRecord missionRecord = (MissionRecord)obj;
        // Records of other types were never added, so removing the handler and calling List.Remove
        // just do nothing for them.
        missionRecord.PropertyChanged -= OnMissionChanged;
        missionRecords.Remove(missionRecord);
    }

    /// <summary>
    /// Added records are filtered by type like collected ones, so only MainGuide and SideGuide
    /// missions added later show a completion hint.
    /// </summary>
    private void OnMissionRecordAdd(IStrKeySyncDictionary bag, string name, object obj)
    {
        MissionRecord missionRecord = (MissionRecord)obj;
        if (missionRecord.Define.Type != MissionType.MainGuide && missionRecord.Define.Type != MissionType.SideGuide)
        {
            return;
        }
        missionRecord.PropertyChanged += OnMissionChanged;
        missionRecords.Add(missionRecord);
    }

    private void ClearMissions()
    {
        foreach (var missionRecord in missionRecords)
        {
            missionRecord.PropertyChanged -= OnMissionChanged;
        }
        missionRecords.Clear();
    }

    /// <summary>
    /// Guide records that currently carry the OnMissionChanged handler, kept so ClearMissions can
    /// detach each of them.
    /// </summary>
    private List<MissionRecord> missionRecords = new List<MissionRecord>();

    private void OnMissionChanged(object sender, PropertyChangedEventArgs e)
    {
        MissionRecord missionRecord = (MissionRecord)sender;
        // Only a change of State to Finished produces a hint; other properties and other states
        // are ignored.
        switch (e.PropertyName)
        {
            case nameof(MissionRecord.State):
                switch (missionRecord.State)
                {
                    case MissionState.Finished:
                        // The mission's display name fills the Language.MissionCompleted format
                        // string.
                        HintUtility.ShowHint(string.Format(Language.MissionCompleted, missionRecord.Define.DisplayName));
                        break;
                }
                break;
        }
    }

}
