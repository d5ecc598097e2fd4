/*
 * Drives the division ranking tab. A tab toggle asks DivisionRankManager for one ranking type and
 * shows the waiting indicator. The manager's OnGetRanks reply hides it and rebuilds the list from
 * the manager's typed caches. Init must subscribe before replies can be handled, and Clear
 * unsubscribes. Rows come from and go back to GameObjectPool, and a selected row is relayed
 * through m_ItemChangeEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using AppCore.Common;
using UnityEngine.UI;
using Models;
using AppCore;
using Common;

public class UIRankDivisionPage : MonoBehaviour
{
    public GameObject m_DivList;

    [System.Serializable]
    public class ItemChangeEvent : UnityEngine.Events.UnityEvent<UIRankDivisionItem>
    {
    }

    public ItemChangeEvent m_ItemChangeEvent;

    public ToggleGroup m_togGroup;

    public UIRankDivisionItem m_MyRankDivisionItem;

    /// <summary>
    /// Calling Init twice without Clear attaches the handler twice, so every reply would rebuild
    /// the list twice.
    /// </summary>
    public void Init()
    {
        var manager = Singleton<AppCore.DivisionRankManager>.Instance;
        manager.OnGetRanks += OnDivGetRanks;
    }

    public void Clear()
    {
        var manager = Singleton<AppCore.DivisionRankManager>.Instance;
        manager.OnGetRanks -= OnDivGetRanks;
    }

    /// <summary>
    /// A non-zero Code still gets its hint but leaves the existing rows untouched.
    /// </summary>
    void OnDivGetRanks(DivisionRankManager arg1, int Code, DivisionRankType T)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            RefreshDivList(T);
        }
    }

    private void RefreshDivList(DivisionRankType T)
    {
        m_MyRankDivisionItem.Refresh(Singleton<DivisionRankManager>.Instance.TypedMyRanks[T]);
        // Each row is unselected and unhooked before going back to the pool, so a reused object
        // carries no old selection and never calls this page twice. The loop ends only because
        // Free takes the object out of m_DivList; otherwise childCount would stay above zero.
        while (m_DivList.transform.childCount > 0)
        {
            GameObject b = m_DivList.transform.GetChild(0).gameObject;
            b.GetComponent<Toggle>().isOn = false;
            b.GetComponent<UIRankDivisionItem>().OnClick -= OnClickDivRankItem;
            GameObjectPool.Free(b);
        }
        List<DivisionRank> list = Singleton<AppCore.DivisionRankManager>.Instance.TypedRanks[T];
        for (int i = 0; i < list.Count; i++)
        {
            GameObject gameObject = GameObjectPool.Allocate(UIRankDivisionItem.RES_NAME, null, true);
            UIRankDivisionItem component = gameObject.GetComponent<UIRankDivisionItem>();
            component.gameObject.SetActive(true);
            component.Refresh(list[i]);
            component.transform.SetParent(m_DivList.transform);
            component.transform.localScale = Vector3.one;
            component.transform.localPosition = Vector3.zero;
            component.OnClick += OnClickDivRankItem;
            // Joining the list's ToggleGroup keeps row selection exclusive, and a recycled row
            // starts unselected.
            component.GetComponent<Toggle>().group = m_DivList.GetComponent<ToggleGroup>();
            component.GetComponent<Toggle>().isOn = false;
        }
        if (list.Count > 0)
        {
            // The first row becomes the selection after every rebuild; an empty ranking leaves
            // nothing selected.
            m_DivList.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }

    public void OnClickDivRankItem(UIRankDivisionItem obj)
    {
        this.m_ItemChangeEvent.Invoke(obj);
    }

    public void OnDivLastChange(bool Value)
    {
        if(!Value)
        {
            return;
        }
        OnClickQueryDiv(DivisionRankType.LastSeason);
    }

    public void OnDivTopChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQueryDiv(DivisionRankType.Top);
    }

    public void OnDivCurChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQueryDiv(DivisionRankType.ThisSeason);
    }

    /// <summary>
    /// GetRanks returns an error code at once; only an accepted request (0) shows the waiting
    /// indicator, which OnDivGetRanks hides.
    /// </summary>
    void OnClickQueryDiv(DivisionRankType T)
    {
        int code = Singleton<DivisionRankManager>.Instance.GetRanks(T);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == 0)
        {
            Waiting.Show();
        }
    }

    public void OnClickRankDivisionHint()
    {
        HintUtility.ShowHint(Language.RankDivisionHint);
    }

    /// <summary>
    /// Each activation resets to the first tab and the current season; an m_togGroup without Toggle
    /// children makes the [0] index throw.
    /// </summary>
    void OnEnable()
    {
        this.m_togGroup.GetComponentsInChildren<Toggle>()[0].isOn = true;
        this.OnClickQueryDiv( DivisionRankType.ThisSeason );
    }


    /// <summary>
    /// Switching every tab off lets the next OnEnable's isOn = true count as a change; the tab
    /// handlers ignore the false values this produces.
    /// </summary>
    void OnDisable()
    {
        foreach (var t in this.m_togGroup.GetComponentsInChildren<Toggle>())
        {
            t.isOn = false;
        }
    }
}
