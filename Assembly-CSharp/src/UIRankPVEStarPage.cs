/*
 * Runs the star ranking tab, mirroring the pass page but backed by StarRankManager. ThisWeek and
 * LastWeek tabs send requests, and the OnGetRanks reply refills the pooled rows and the player's
 * own row. Row selections go out through m_ItemChangeEvent. Subscription lasts from Init until
 * Clear.
 */
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using AppCore.Common;
using Models;
using Common;

public class UIRankPVEStarPage : MonoBehaviour
{
    public GameObject m_List;
    public UIRankPVEItem m_MyRankPVEItem;
    public ToggleGroup m_togGroup;
    [System.Serializable]
    public class ItemChangeEvent : UnityEngine.Events.UnityEvent<UIRankPVEItem>
    {
    }
    public ItemChangeEvent m_ItemChangeEvent;

    public void Init()
    {
        var manager = Singleton<StarRankManager>.Instance;
        manager.OnGetRanks += OnGetRanks;
    }

    public void Clear()
    {
        var manager = Singleton<StarRankManager>.Instance;
        manager.OnGetRanks -= OnGetRanks;
    }
    /// <summary>
    /// A failed Code is shown as a hint and the current rows stay as they were.
    /// </summary>
    void OnGetRanks(StarRankManager arg1, int Code, StarRankType T)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            RefreshList(T);
        }
    }

    void RefreshList(StarRankType T)
    {
        m_MyRankPVEItem.Refresh(Singleton<StarRankManager>.Instance.TypedMyRanks[T]);
        // Clearing first unselects and unhooks each row so a recycled object starts clean;
        // termination depends on Free detaching the child from m_List.
        while (m_List.transform.childCount > 0)
        {
            GameObject b = m_List.transform.GetChild(0).gameObject;
            b.GetComponent<Toggle>().isOn = false;
            b.GetComponent<UIRankPVEItem>().OnClick -= OnClickItem;
            GameObjectPool.Free(b);
        }

        var list = Singleton<StarRankManager>.Instance.TypedRanks[T];
        for (int i = 0; i < list.Count; i++)
        {
            UIRankPVEItem b = GameObjectPool.Allocate(UIRankPVEItem.RES_NAME).GetComponent<UIRankPVEItem>();
            b.gameObject.SetActive(true);
            b.Refresh(list[i]);
            b.transform.SetParent(m_List.transform);
            b.transform.localScale = Vector3.one;
            b.transform.localPosition = Vector3.zero;
            b.OnClick += OnClickItem;

            // Sharing the list's ToggleGroup makes row selection exclusive; each new row starts
            // off.
            b.GetComponent<Toggle>().group = m_List.GetComponent<ToggleGroup>();
            b.GetComponent<Toggle>().isOn = false;
        }
        // Selecting the first row gives every non-empty rebuild a default selection.
        if (list.Count > 0)
        {
            m_List.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }

    public void OnClickItem(UIRankPVEItem obj)
    {
        this.m_ItemChangeEvent.Invoke(obj);
    }

    /// <summary>
    /// GetRanks reports acceptance through its return code; only 0 shows the waiting indicator,
    /// which the reply hides.
    /// </summary>
    void OnClickQuery(StarRankType T)
    {
        int code = Singleton<StarRankManager>.Instance.GetRanks(T);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == 0)
        {
            Waiting.Show();
        }
    }

    public void OnLastChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQuery(StarRankType.LastWeek);
    }

    public void OnCurChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQuery(StarRankType.ThisWeek);
    }
    public void OnClickHint()
    {
        // Opens the shared help view on its star tab.
        UIViewManager.ShowView(UIRankHelpView.VIEW_NAME).CustomAction(UIRankHelpView.PAGE_STAR);
    }

    /// <summary>
    /// The page always reopens on the first tab and this week's stars.
    /// </summary>
    void OnEnable()
    {
        this.m_togGroup.GetComponentsInChildren<Toggle>()[0].isOn = true;
        this.OnClickQuery(StarRankType.ThisWeek);
    }

    void OnDisable()
    {
        foreach (var t in this.m_togGroup.GetComponentsInChildren<Toggle>())
        {
            t.isOn = false;
        }
    }
}
