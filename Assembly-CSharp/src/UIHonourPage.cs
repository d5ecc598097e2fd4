using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;
using System.Collections.Generic;
using System;

/// <summary>
/// Medal list for one player. The earned/not-earned tabs under m_togRoot (child 0 = earned) appear
/// only on your own profile.
/// </summary>
public class UIHonourPage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public GameObject m_togRoot;
    public Text m_labCount;
    /// <summary>
    /// -1 means no query is pending or the page has been cleared.
    /// </summary>
    private int m_UserId = -1;

    public void Query(int UserId)
    {
        m_UserId = UserId;

        bool self = (m_UserId == PlayerManager.Instance.MyPlayer.UserId);

        m_UserId = UserId;

        Misc.SetActive(m_togRoot, self);

        Debug.Log("UserId:" + UserId);

        int Error = AchievementManager.Instance.GetAchievementRecords(m_UserId);
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
            Waiting.Show();
    }

    public void Init()
    {
        // Must be called before Query, or the reply is missed; Clear undoes it.
        AchievementManager.Instance.OnGetAchievementRecords += OnGetAchievementRecords;
    }

    public void Clear()
    {
        m_UserId = -1;
        AchievementManager.Instance.OnGetAchievementRecords -= OnGetAchievementRecords;
    }

    bool IsDoneChecked()
    {
        return m_togRoot.transform.GetChild(0).GetComponent<Toggle>().isOn == true;
    }

    private void OnGetAchievementRecords(AchievementManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            // Other players always see earned medals, because their tabs are hidden.
            if (m_UserId == PlayerManager.Instance.MyPlayer.UserId)
            {
                Refresh(IsDoneChecked());
            }
            else
            {
                Refresh(true);
            }
        }
    }

    public void OnDoneChange(bool Value)
    {
        if (Value)
        {
            Refresh(true);
        }
    }

    public void OnNotDoneChange(bool Value)
    {
        if (Value)
        {
            Refresh(false);
        }
    }

    void OnEnable()
    {
        for (int i = 0, count = m_togRoot.transform.childCount; i < count; i++)
        {
            m_togRoot.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
        }
        // Resets to the earned tab every time the page is enabled.
        m_togRoot.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
    }

    public void Refresh(bool Done)
    {
        // With no records loaded yet, the current list is left as it is.
        if (AchievementManager.Instance.AchievementRecords == null)
        {
            return;
        }

        int self = PlayerManager.Instance.MyPlayer.UserId;

        // Ends only because Free detaches the child from m_ItemRoot; otherwise childCount would
        // never drop.
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        List<AchievementRecord> Items = ListPool<AchievementRecord>.Instance.Rent();

        int nHaveMedalCount = 0;
        int nDisplayCount = 0;
        foreach (var item in AchievementManager.Instance.AchievementRecords)
        {
            // Records without a medal icon are left out of both the list and the counts.
            if (!string.IsNullOrEmpty(item.Value.Define.MedalIcon))
            {
                // Any state other than NotAchieved counts as earned. The counter ignores the tab,
                // e.g. 3 earned of 10 medals shows "3/10" on both tabs.
                if (item.Value.State != AchievementState.Unfinished)
                {
                    nHaveMedalCount++;
                }
                nDisplayCount++;
                if (Done == true)
                {
                    if (item.Value.State != AchievementState.Unfinished)
                    {
                        Items.Add(item.Value);
                    }
                }
                else
                {
                    if (item.Value.State == AchievementState.Unfinished)
                    {
                        Items.Add(item.Value);
                    }
                }
            }
        }

        // Ordered by Define.Order, ascending.
        Items.Sort((x, y) =>
        {
            return x.Define.Order.CompareTo(y.Define.Order);
        });

        m_labCount.text = string.Format("{0}/{1}", nHaveMedalCount.ToString(), nDisplayCount.ToString());

        for (int i = 0; i < Items.Count; i++)
        {
            var item = AppCore.Common.GameObjectPool.Allocate(UIHonourItem.RES_NAME).GetComponent<UIHonourItem>();
            item.gameObject.SetActive(true);
            item.Refresh(Items[i]);
            // SetParent keeps world position by default, so scale and position are reset to stop
            // pooled items from arriving offset or scaled.
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        // The rented list goes back to the pool, so nothing may keep a reference to Items.
        ListPool<AchievementRecord>.Instance.Return(Items);
    }
}
