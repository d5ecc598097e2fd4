/*
 * Runs the score ranking tab. Three tabs request this week, last week or top ranks from
 * ScoreRankManager and show the waiting indicator. The OnGetRanks reply hides it and rebuilds the
 * pooled row list plus the player's own row. Init subscribes and Clear unsubscribes. A selected
 * row is passed to m_ItemChangeEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using UnityEngine.UI;
using Models;
using Common;

public class UIRankScorePage : MonoBehaviour
{
    public UIRankScoreItem m_MyRankScoreItem;
    public GameObject m_ScoreList;
    [System.Serializable]
    public class ItemChangeEvent : UnityEngine.Events.UnityEvent<UIRankScoreItem>
    {
    }

    public ItemChangeEvent m_ItemChangeEvent;

    public ToggleGroup m_togGroup;

    public void Init()
    {
        var manager = Singleton<ScoreRankManager>.Instance;
        manager.OnGetRanks += OnGetRanks;
    }

    public void Clear()
    {
        var manager = Singleton<ScoreRankManager>.Instance;
        manager.OnGetRanks -= OnGetRanks;
    }
    /// <summary>
    /// Non-zero codes show their hint without touching the list.
    /// </summary>
    void OnGetRanks(ScoreRankManager arg1, int Code, ScoreRankType T)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            RefreshScoreList(T);
        }
    }

    private void RefreshScoreList(ScoreRankType T)
    {
        m_MyRankScoreItem.Refresh(Singleton<ScoreRankManager>.Instance.TypedMyRanks[T]);
        // Every row is unselected and unhooked before being freed, so pooled objects come back
        // clean. The loop ends only because Free takes the child out of m_ScoreList.
        while (m_ScoreList.transform.childCount > 0)
        {
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            m_ScoreList.transform.GetChild(0).GetComponent<UIRankScoreItem>().OnClick -= OnClickScoreRankItem;
            GameObjectPool.Free(m_ScoreList.transform.GetChild(0).gameObject);
        }
        List<ScoreRank> list = Singleton<AppCore.ScoreRankManager>.Instance.TypedRanks[T];
        for (int i = 0; i < list.Count; i++)
        {
            GameObject gameObject = GameObjectPool.Allocate(UIRankScoreItem.RES_NAME, null, true);
            UIRankScoreItem component = gameObject.GetComponent<UIRankScoreItem>();
            component.gameObject.SetActive(true);
            component.Refresh(list[i]);
            component.transform.SetParent(m_ScoreList.transform);
            component.transform.localScale = Vector3.one;
            component.transform.localPosition = Vector3.zero;
            component.OnClick += OnClickScoreRankItem;
            // The shared ToggleGroup keeps one row selected at most; new rows start off.
            component.GetComponent<Toggle>().group = m_ScoreList.GetComponent<ToggleGroup>();
            component.GetComponent<Toggle>().isOn = false;
        }
        // The first row becomes selected after each rebuild, and an empty ranking leaves none
        // selected.
        if (list.Count > 0)
        {
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }

    public void OnClickScoreRankItem(UIRankScoreItem SR)
    {
        this.m_ItemChangeEvent.Invoke(SR);
    }

    public void OnScoreWeekChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQueryScore(ScoreRankType.ThisWeek);
    }

    public void OnScorePreWeekChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQueryScore(ScoreRankType.LastWeek);
    }

    public void OnScoreTopChange(bool Value)
    {
        if (!Value)
        {
            return;
        }
        OnClickQueryScore(ScoreRankType.Top);
    }

    /// <summary>
    /// Public so it can be called directly as well as from the tabs. Only an accepted request (0)
    /// shows the waiting indicator, which OnGetRanks hides.
    /// </summary>
    public void OnClickQueryScore(ScoreRankType T)
    {
        int code = Singleton<ScoreRankManager>.Instance.GetRanks(T);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == 0)
        {
            Waiting.Show();
        }
    }


    public void OnClickRankScoreHint()
    {
        HintUtility.ShowHint(Language.RankScoreHint);
    }

    /// <summary>
    /// Activation resets to the first tab and this week's scores; m_togGroup must have at least one
    /// Toggle child or indexing [0] throws.
    /// </summary>
    void OnEnable()
    {
        this.m_togGroup.GetComponentsInChildren<Toggle>()[0].isOn = true;
        this.OnClickQueryScore(ScoreRankType.ThisWeek);
    }

    /// <summary>
    /// Turning every tab off makes the next activation's isOn = true a real change. The tab
    /// handlers return early on false.
    /// </summary>
    void OnDisable()
    {
        foreach (var t in this.m_togGroup.GetComponentsInChildren<Toggle>())
        {
            t.isOn = false;
        }
    }
}
