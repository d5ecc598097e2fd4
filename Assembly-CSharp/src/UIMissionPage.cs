/*
 * Rebuilds one tab of the mission list for missions of m_Type. Refresh returns all existing rows
 * to the pool and collects the player's non-Locked records of that type into a pooled list, then
 * sorts them. It then allocates a pooled UIMissionItem row for each record that passes the chapter
 * filter and moves Finished rows to the top and Taken rows to the bottom. On Daily and Weekly tabs
 * it also shows the accumulated points on a slider and refreshes the point award buttons.
 * m_imgBlock starts shown and is hidden once anything on the tab is open or claimable.
 */
using System;
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMissionPage : MonoBehaviour
{

    public UIMissionAward[] m_btnAwards;
    public GameObject m_ItemRoot;
    public MissionType m_Type;
    public Slider m_Slider;
    public Image m_imgBlock;
    public UIParticleMask m_Mask;
    public Text m_pointValue;

    public void Refresh()
    {
        // 清空Item数据
        while (m_ItemRoot.transform.childCount > 0)
        {
            // The loop always takes child 0, so it ends only because freeing a row detaches it
            // from m_ItemRoot.
            GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        // Shown by default, and hidden below by any collected record that is not Taken or by any
        // point award that can be taken.
        Misc.SetActive(m_imgBlock.gameObject, true);
        
        List<MissionRecord> records = ListPool<MissionRecord>.Instance.Rent();

        foreach (var techData in PlayerManager.Instance.MyPlayer.MissionRecords.Values)
        {
            if (techData.Define.Type == m_Type && techData.State != MissionState.Locked)
            {
                if (techData.State != MissionState.Taken)
                {
                    Misc.SetActive(m_imgBlock.gameObject, false);
                }
                records.Add(techData);
            }
        }
        // Sorts by state enum value descending, then EntityType ascending, then Order ascending.
        records.Sort((x, y) =>
        {
            var r = y.State.CompareTo(x.State);
            if (r != 0)
            {
                return r;
            }
            r = x.Define.EntityType.CompareTo(y.Define.EntityType);
            if (r != 0)
            {
                return r;
            }
            r = x.Define.Order.CompareTo(y.Define.Order);
            return r;
        });

        for (int i = 0; i < records.Count; i++)
        {
            var d = records[i];

            // Chapter records that are Taken never get a row. A non-Finished chapter record is
            // also skipped when the record just before it in sorted order has the same EntityType
            // and is not Taken. For example, of two adjacent Unlocked chapter records with one
            // EntityType, only the first gets a row. The previous record is checked even if it was
            // itself skipped.
            if ((d.Define.Type == MissionType.Chapter && d.State == MissionState.Taken)
                || (d.Define.Type == MissionType.Chapter && i > 0 && d.State != MissionState.Finished && (d.State == MissionState.Taken || (d.Define.EntityType == records[i - 1].Define.EntityType && records[i - 1].State != MissionState.Taken)))
            )
            {
                continue;
            }

            // SetParent keeps world placement by default, so local scale and position are reset
            // afterwards to undo that and any values left on a reused pooled instance.
            var item = GameObjectPool.Allocate(UIMissionItem.RES_NAME).GetComponent<UIMissionItem>();
            item.gameObject.SetActive(true);
            item.Refresh(d);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        // 特殊排序
        {
            // Walks records in sorted order and matches rows by record reference. Each Taken row
            // is moved last and each Finished row first. Taken rows therefore keep their sorted
            // order at the bottom, while Finished rows end up at the top in reverse sorted order.
            for (int i = 0; i < records.Count; i++)
            {
                MissionRecord d = records[i];
                for (int j = 0; j < m_ItemRoot.transform.childCount; j++)
                {
                    UIMissionItem itemMission = m_ItemRoot.transform.GetChild(j).GetComponent<UIMissionItem>();
                    if (itemMission.m_Record == d)
                    {
                        if (itemMission.m_Record.State == MissionState.Taken)
                        {
                            itemMission.transform.SetAsLastSibling();
                        }
                        if (itemMission.m_Record.State == MissionState.Finished)
                        {
                            itemMission.transform.SetAsFirstSibling();
                        }
                    }
                }
            }
        }

        // Rows hold their own record references, so the list can go back to the pool here.
        ListPool<MissionRecord>.Instance.Return(records);

        // Stays 1 for other tab types, whose slider, point text and award buttons are left
        // unchanged.
        float total = 1;
        if (m_Type == MissionType.Daily)
        {
            total = MissionManager.Instance.TotalDailyMissionPoint;
            var value = PlayerManager.Instance.MyPlayer.DailyMissionPoint;
            m_pointValue.text = value.ToString();
            // total is a float, so the division is fractional; for example, 40 points of 100 sets
            // the slider to 0.4.
            m_Slider.value = value / total;
        }
        else if (m_Type == MissionType.Weekly)
        {
            total = MissionManager.Instance.TotalWeeklyMissionPoint;
            var value = PlayerManager.Instance.MyPlayer.WeeklyMissionPoint;
            m_pointValue.text = value.ToString();
            m_Slider.value = value / total;
        }

        // Button i shows tier i of the matching award list, so that list needs at least as many
        // entries as m_btnAwards.
        for (int i = 0; i < m_btnAwards.Length; i++)
        {
            if (m_Type == MissionType.Daily)
            {
                m_btnAwards[i].Refresh(MissionManager.Instance.DailyMissionPointAwards[i], i, m_Type, total);
                if (m_btnAwards[i].CanTake())
                {
                    //可领取奖励，隐藏
                    Misc.SetActive(m_imgBlock.gameObject, false);
                }
            }
            if (m_Type == MissionType.Weekly)
            {
                m_btnAwards[i].Refresh(MissionManager.Instance.WeeklyMissionPointAwards[i], i, m_Type, total);
                if (m_btnAwards[i].CanTake())
                {
                    //可领取奖励，隐藏
                    Misc.SetActive(m_imgBlock.gameObject, false);
                }
            }
        }

        m_Mask.Change();
    }
}
