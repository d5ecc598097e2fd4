/*
 * Runs the pass ranking tab. The week tabs request ThisWeek or LastWeek ranks from
 * PassRankManager. The manager's OnGetRanks reply rebuilds the pooled row list and the player's
 * own row. A selected row is relayed through m_ItemChangeEvent. Init subscribes and Clear
 * unsubscribes, so replies are handled only between those two calls.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using AppCore.Common;
using Models;
using Common;

public class UIRankPVEPassPage : MonoBehaviour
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
        var manager = Singleton<PassRankManager>.Instance;
        manager.OnGetRanks += OnGetRanks;
    }

    public void Clear()
    {
        var manager = Singleton<PassRankManager>.Instance;
        manager.OnGetRanks -= OnGetRanks;
    }
    /// <summary>
    /// Only code 0 rebuilds; any other code shows its hint and keeps the previous rows.
    /// </summary>
    void OnGetRanks(PassRankManager arg1, int Code, PassRankType T)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            RefreshList(T);
        }
    }

    void RefreshList(PassRankType T)
    {
        m_MyRankPVEItem.Refresh(Singleton<PassRankManager>.Instance.TypedMyRanks[T]);
        // Rows are switched off and unhooked before returning to the pool; the loop ends only
        // because Free removes each object from m_List.
        while (m_List.transform.childCount > 0)
        {
            GameObject b = m_List.transform.GetChild(0).gameObject;
            b.GetComponent<Toggle>().isOn = false;
            b.GetComponent<UIRankPVEItem>().OnClick -= OnClickItem;
            GameObjectPool.Free(b);
        }

        var list = Singleton<PassRankManager>.Instance.TypedRanks[T];
        for (int i = 0; i < list.Count; i++)
        {
            UIRankPVEItem b = GameObjectPool.Allocate(UIRankPVEItem.RES_NAME).GetComponent<UIRankPVEItem>();
            b.gameObject.SetActive(true);
            b.Refresh(list[i]);
            b.transform.SetParent(m_List.transform);
            b.transform.localScale = Vector3.one;
            b.transform.localPosition = Vector3.zero;
            b.OnClick += OnClickItem;

            // Rows join the list's ToggleGroup, so at most one is selected at a time.
            b.GetComponent<Toggle>().group = m_List.GetComponent<ToggleGroup>();
            b.GetComponent<Toggle>().isOn = false;
        }
        // The first row is selected after each rebuild; an empty ranking leaves none selected.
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
    /// The waiting indicator appears only for an accepted request (code 0), and OnGetRanks hides it
    /// again.
    /// </summary>
    void OnClickQuery(PassRankType T)
    {
        int code = Singleton<PassRankManager>.Instance.GetRanks(T);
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
        OnClickQuery(PassRankType.LastWeek);
    }

    public void OnCurChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQuery(PassRankType.ThisWeek);
    }
    public void OnClickHint()
    {
        // Opens the shared help view and switches it to its pass tab by toggle name.
        UIViewManager.ShowView(UIRankHelpView.VIEW_NAME).CustomAction(UIRankHelpView.PAGE_PASS);
    }

    /// <summary>
    /// Every activation restarts on the first tab and this week's ranking.
    /// </summary>
    void OnEnable()
    {
        this.m_togGroup.GetComponentsInChildren<Toggle>()[0].isOn = true;
        this.OnClickQuery(PassRankType.ThisWeek);
    }

    void OnDisable()
    {
        foreach (var t in this.m_togGroup.GetComponentsInChildren<Toggle>())
        {
            t.isOn = false;
        }
    }
}
