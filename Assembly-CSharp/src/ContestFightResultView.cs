/*
 * Contest settlement screen. On open it hides the rank arrows and subscribes to the contest
 * manager's settlement, round-start, round-finish and ready-countdown events, all of which are
 * removed in DoCloseComplete. DoSetSettleData stores the current rank place as a baseline,
 * refreshes the rank text, resets the hints and flags, and on contest maps builds one record row
 * per result in ranking order. Later settlement notices compare the new place with that baseline
 * to show an up or down arrow, and the start of a round closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using AppCore.Controllers;
using AppCore.Common;
using Common;
using DG.Tweening;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using UI.View;

/// <summary>
/// 比赛结算界面。
/// </summary>
public class ContestFightResultView : BasePvpFightResultView
{
    public const string VIEW_NAME = "ContestFightResultView";

    [Space]
    [SerializeField] private GameObject winnerHint;
    [SerializeField] private GameObject loserHint;
    [SerializeField] private GameObject competitionHint;
    [Range(0.1f, 2)]
    [SerializeField] private float animaDelay = 1.2f;
    [Space]
    [SerializeField] private Transform playerRecordsRoot;
    [SerializeField] private Text _contestRanking;
    [SerializeField] private Image _rankingUp;
    [SerializeField] private Image _rankingDown;
    [SerializeField] private Text _remainFightCount;
    public bool IsWinner { get; private set; }
    public bool IsCompetitionMode { get; private set; }

    /// <summary>
    /// Place from the previous refresh. A smaller number means a better rank.
    /// </summary>
    private int _lastRankPlace;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        _rankingUp.gameObject.SetActive(false);
        _rankingDown.gameObject.SetActive(false);
        Singleton<ContestManager>.Instance.OnNotifySettlement += OnNotifySettlement;
        Singleton<ContestManager>.Instance.OnNotifyRoundStarted += OnNotifyRoundStarted;
        Singleton<ContestManager>.Instance.OnNotifyRoundFinished += OnNotifyRoundFinished;
        Singleton<ContestManager>.Instance.ReadyCountDown.OnChanged += OnCountDown;
    }

    protected override void DoCloseComplete()
    {
        Singleton<ContestManager>.Instance.OnNotifySettlement -= OnNotifySettlement;
        Singleton<ContestManager>.Instance.OnNotifyRoundStarted -= OnNotifyRoundStarted;
        Singleton<ContestManager>.Instance.OnNotifyRoundFinished -= OnNotifyRoundFinished;
        Singleton<ContestManager>.Instance.ReadyCountDown.OnChanged -= OnCountDown;
        base.DoCloseComplete();
    }

    protected override void DoSetSettleData(in INotifyFightSettleMsg data)
    {
        // The baseline is taken before the first refresh, so that refresh compares the place with
        // itself and shows no arrow.
        _lastRankPlace = Singleton<ContestManager>.Instance.MyRank.Place;
        OnNotifySettlement(Singleton<ContestManager>.Instance);

        competitionHint.SetActive(false);
        winnerHint.SetActive(false);
        loserHint.SetActive(false);

        IsCompetitionMode = false;
        IsWinner = false;

        FightId = data.FightId;
        var map = Singleton<MapManager>.Instance.GetMapByName(data.MapName);
        // Only Contest maps build rows, and they cast the message to NotifyContestSettleMsg. For
        // other modes the list stays empty and IsWinner stays false, so the lose sound plays.
        switch (map.GameMode)
        {
            case GameMode.Contest:
                SetContestSettleData(map, (NotifyContestSettleMsg)data);
                break;
        }

        // The sound follows the settle data, which arrives after the view has opened.
        if (IsWinner)
            UISound.GetInstance().PlayOneShot(winSettleSound);
        else
            UISound.GetInstance().PlayOneShot(loseSettleSound);
    }

    private void SetContestSettleData(Map map, NotifyContestSettleMsg data)
    {
        // Sorts Results in place by ascending Ranking, so ranking 1 comes first. Every row whose
        // MaxComboCount equals the highest value is flagged, so a tie flags several rows.
        data.Results.Sort((a, b) => a.Ranking - b.Ranking);
        var maxComboCount = data.Results.Max(a => a.MaxComboCount);
        foreach (var result in data.Results)
        {
            // The local player wins when their own result's union equals WinnerUnion. The same
            // comparison sets each row's win flag.
            if (result.UserId == PlayerManager.MyUserId && data.WinnerUnion == result.Union)
                IsWinner = true;

            // When a user id appears twice, the first row is kept and later duplicates are
            // skipped.
            if (CheckUserRepetition(playerRecordsRoot, result.UserId))
                continue;

            var item = GetRecordItem<ContestFightRecordItem>("Views/Fight/ContestFightRecordItem", playerRecordsRoot);
            item.SetSettleData(map, data.FightId, data.RaceRecord, result, data.WinnerUnion == result.Union, maxComboCount == result.MaxComboCount);
        }
    }

    private void OnNotifySettlement(ContestManager contestManager)
    {
        RefreshMyRank(contestManager);
    }

    private void RefreshMyRank(ContestManager contestManager)
    {
        _rankingUp.gameObject.SetActive(false);
        _rankingDown.gameObject.SetActive(false);
        // For example, if the last place was 5, a new place of 3 shows the up arrow, 7 shows the
        // down arrow, and 5 shows neither. The baseline then moves to the new place.
        if (contestManager.MyRank.Place < _lastRankPlace)
            _rankingUp.gameObject.SetActive(true);
        else if (contestManager.MyRank.Place > _lastRankPlace)
            _rankingDown.gameObject.SetActive(true);
        _lastRankPlace = contestManager.MyRank.Place;
        // The title gets the player's place and the total number of ranked entries, and the second
        // text gets the number of pending fights.
        _contestRanking.text = string.Format(Language.ContestFightResultTitle, contestManager.MyRank.Place, contestManager.Ranks.Count);
        _remainFightCount.text = string.Format(Language.RemainContestCount, contestManager.PendingFightCount);
    }

    /// <summary>
    /// 开始第N轮决战。
    /// </summary>
    private void OnNotifyRoundStarted(ContestManager contestManager)
    {
        Close();
    }

    private void OnNotifyRoundFinished(ContestManager contestManager)
    {
        // An obsoleted contest that is not IsBeforeOver closes this view and opens the obsoleted
        // notice. A contest that is not obsoleted refreshes the rank display instead.
        if (contestManager.IsObsoleted)
        {
            if (contestManager.IsBeforeOver)
            {
                Debug.LogError("显示进入决战的排行榜，以及自己的排名，显示按钮“报名下一场”、“返回大厅”");
            }
            else
            {
                Close();
                UIViewManager.ShowView("ContestObsoletedView");
            }
        }
        else
        {
            RefreshMyRank(contestManager);
            if (contestManager.IsBeforeOver)
            {
                Debug.LogError("显示进入决战的排行榜，以及自己的排名");
            }
        }
    }

    private void OnCountDown(CountDown countDown)
    {
        // While the ready countdown runs, it overwrites the remaining-fight text with the seconds
        // left.
        _remainFightCount.text = string.Format(Language.StartNextRoundContestCountdown, countDown.TotalSeconds);
    }

    protected override void GetItems(List<FightRecordBaseItem> items)
    {
        // Passing true also collects inactive rows, so CleanItems and ShowBtn reach hidden rows as
        // well.
        playerRecordsRoot.GetComponentsInChildren(true, items);
    }

    private IEnumerator PlayAnima(bool isWin, float delay)
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay runs even when game time is
        // paused. After it, exactly one of the winner and loser hints is shown.
        yield return new WaitForSecondsRealtime(delay);
        winnerHint.SetActive(isWin);
        loserHint.SetActive(!isWin);
    }

    private bool CheckUserRepetition(Transform recordsRoot, int userId)
    {
        // This lookup omits inactive rows because it does not pass true. Each new result rescans
        // every existing row.
        ContestFightRecordItem[] items = recordsRoot.GetComponentsInChildren<ContestFightRecordItem>();
        foreach (ContestFightRecordItem item in items)
        {
            if (item.UserId == userId)
            {
                Debug.LogError("ContestFightRecordItem UserId:" + userId + " Repeat");
                return true;
            }
        }
        return false;
    }
	}
