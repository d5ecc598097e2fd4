/*
 * Rebuilds the guide mission list under m_MainItemRoot: existing items go back to the pool, then
 * visible main-guide and daily missions are gathered, sorted with SortMethod, and the first main
 * mission plus every daily one is shown. The three working lists are rented from ListPool and
 * returned in the finally block even if building throws.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;

public class UIGuideMissionPage : MonoBehaviour
{
    public GameObject m_MainItemRoot;

    /// <summary>
    /// Finished missions sort ahead of others; otherwise lower Define.Order comes first. Example: a
    /// Finished mission with Order 5 precedes an Unlocked one with Order 1.
    /// </summary>
    private int SortMethod(MissionRecord x, MissionRecord y)
    {
        if (x.State == MissionState.Finished && y.State != MissionState.Finished)
        {
            return -1;
        }
        if (x.State != MissionState.Finished && y.State == MissionState.Finished)
        {
            return 1;
        }
        if (x.Define.Order >= y.Define.Order)
        {
            return 1;
        }
        return -1;
    }

    public void Refresh()
    {
        // Always reads child 0, so the loop ends only as Free takes each child off the root.
        while (m_MainItemRoot.transform.childCount > 0)
        {
            GameObjectPool.Free(m_MainItemRoot.transform.GetChild(0).gameObject);
        }

        var mainMissionRecords = ListPool<MissionRecord>.Instance.Rent();
        var viceMissionRecords = ListPool<MissionRecord>.Instance.Rent();
        var missionRecords = ListPool<MissionRecord>.Instance.Rent();
        try
        {
            foreach (var missionRecord in Singleton<PlayerManager>.Instance.MyPlayer.MissionRecords.Values)
            {
                // Locked and Taken missions are skipped, and the final main mission is left out
                // because UIGuideMissionView shows it in its own header.
                if (missionRecord.Define.Type == MissionType.MainGuide && 
                    missionRecord.State != MissionState.Locked && missionRecord.State != MissionState.Taken &&
                    missionRecord.DefineName != "Guide_FinalMainMission")
                {
                    mainMissionRecords.Add(missionRecord);
                }
            }
            mainMissionRecords.Sort(SortMethod);

            foreach (var missionRecord in Singleton<PlayerManager>.Instance.MyPlayer.MissionRecords.Values)
            {
                if (missionRecord.Define.Type == MissionType.Daily && 
                    missionRecord.State != MissionState.Locked && missionRecord.State != MissionState.Taken)
                {
                    viceMissionRecords.Add(missionRecord);
                }
            }
            viceMissionRecords.Sort(SortMethod);

            //主线只去第一条
            if (mainMissionRecords.Count > 0)
            {
                missionRecords.Add(mainMissionRecords[0]);
            }

            missionRecords.AddRange(viceMissionRecords);

            for (var i = 0; i < missionRecords.Count; i++)
            {
                var missionRecord = missionRecords[i];
                var missionItem = GameObjectPool.Allocate(UINoviceMissionItem.RES_NAME).GetComponent<UINoviceMissionItem>();
                missionItem.gameObject.SetActive(true);
                missionItem.Refresh(missionRecord);
                // Scale and position are reset after reparenting so each pooled item starts at
                // unit scale at the root's origin.
                missionItem.transform.SetParent(m_MainItemRoot.transform);
                missionItem.transform.localScale = Vector3.one;
                missionItem.transform.localPosition = Vector3.zero;
            }
        }
        finally
        {
            ListPool<MissionRecord>.Instance.Return(mainMissionRecords);
            ListPool<MissionRecord>.Instance.Return(viceMissionRecords);
            ListPool<MissionRecord>.Instance.Return(missionRecords);
        }
    }
}
