/*
 * Fills a list of speed-ranking rows from LineGridRaceManager. OnEnable sends a rank request, and
 * the waiting indicator appears if the request is accepted. The manager's OnGetRanks event,
 * subscribed by Init and removed by Clear, hides the indicator, shows any error hint and, on
 * success, rebuilds the list. A row click is passed on through m_ItemChangeEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common;
using AppCore;
using AppCore.Common;
using System.Collections.Generic;
using System;
using Models;

public class UIRankSpeedPage : MonoBehaviour {
    public GameObject m_ScoreList;
    public ItemChangeEvent m_ItemChangeEvent;

    public Text m_labRefreshTime;

    public void Init() {
        Singleton<LineGridRaceManager>.Instance.OnGetRanks += OnGetRanks;
    }

    public void Clear() {
        Singleton<LineGridRaceManager>.Instance.OnGetRanks -= OnGetRanks;
    }

    /// <summary>
    /// Waiting.Hide runs for every result code, so the indicator from OnClickQuery also clears
    /// after a failure.
    /// </summary>
    void OnGetRanks(LineGridRaceManager sender, int Code) {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == 0) {
            RefreshList();
        }
    }

    void RefreshList() {
        int hour = DateTime.Now.Hour;
        int min = DateTime.Now.Minute;
        int sec = DateTime.Now.Second;

        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
        m_labRefreshTime.text = string.Format("{3:D4}/{4:D2}/{5:D2} {0:D2}:{1:D2}:{2:D2} ", hour, min, sec, year, month, day);

        // The toggle is turned off and OnClickRankItem removed before a row is freed, so a reused
        // pooled row carries no stale selection or duplicate handler.
        while (m_ScoreList.transform.childCount > 0) {
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            m_ScoreList.transform.GetChild(0).GetComponent<UIRankSpeedItem>().OnClick -= OnClickRankItem;
            GameObjectPool.Free(m_ScoreList.transform.GetChild(0).gameObject);
        }

        List<LineGridRace> Ranks = Singleton<LineGridRaceManager>.Instance.Ranks;
        for (int i = 0; i < Ranks.Count; i++) {
            UIRankSpeedItem item = GameObjectPool.Allocate(UIRankSpeedItem.RES_NAME).GetComponent<UIRankSpeedItem>();
            item.gameObject.SetActive(true);
            item.Refresh(Ranks[i]);
            item.transform.SetParent(m_ScoreList.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.OnClick += OnClickRankItem;
            item.GetComponent<Toggle>().group = m_ScoreList.GetComponent<ToggleGroup>();
            item.GetComponent<Toggle>().isOn = false;
        }
        // The first row is switched on only when at least one rank exists; the shared toggle group
        // keeps the others off.
        if (Ranks.Count > 0) {
            m_ScoreList.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// A nonzero code only shows a hint. The waiting indicator appears just for code 0, and
    /// OnGetRanks hides it again.
    /// </summary>
    public void OnClickQuery() {
        int Code = Singleton<LineGridRaceManager>.Instance.GetRanks();
        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == 0) {
            Waiting.Show();
        }
    }

    public void OnClickRankItem(UIRankSpeedItem RSI) {
        m_ItemChangeEvent.Invoke(RSI);
    }

    void OnEnable() {
        OnClickQuery();
    }

    [System.Serializable]
    public class ItemChangeEvent : UnityEvent<UIRankSpeedItem> { }
}
