/*
 * Shows the settlement screen for a solo-mode PvP fight. While open, it listens for fight settle
 * notifications; each one resets the win and competition flags, picks the mode-specific filler by
 * the map's game mode and adds one record row per player under playerRecordsRoot, skipping users
 * already shown. The _showing flag keeps the win/lose hints from being hidden again when more
 * settle data arrives while the screen is up. When opening finishes it plays the delayed win or
 * lose hint and sound. Closing quits a fight controller that is still running and unsubscribes
 * from the notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using DG.Tweening;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class SoloModeFightResultView : BasePvpFightResultView
{
    public const string VIEW_NAME = "SoloModeFightResultView";

    [Space]
    [SerializeField]
    private GameObject winnerHint;

    [SerializeField]
    private GameObject loserHint;

    [Space]
    [SerializeField] private GameObject competitionHint;

    [SerializeField] private Text scoreLabel;

    [SerializeField]
    private Transform playerRecordsRoot;

    /// <summary>
    /// Seconds of real time, unaffected by Time.timeScale, that PlayAnima waits before showing the
    /// winner or loser hint.
    /// </summary>
    [SerializeField]
    [Range(0.1f, 2f)]
    private float animaDelay = 1.2f;

    [SerializeField] private GameObject clearLabel;
    [SerializeField] private GameObject spentTimeLabel;
    
    [SerializeField]
    private GameObject spectateBtn;

    /// <summary>
    /// Set only by the mode fillers when my own row's Union equals the message's WinnerUnion, and
    /// reset to false on every settle message.
    /// </summary>
    public bool IsWinner { get; private set; }
    public bool IsCompetitionMode { get; private set; }

    /// <summary>
    /// Spent time from the latest settle message, handed to the spectate view.
    /// </summary>
    private TimeSpan _spentTime = default;
    private bool _showing = false;

    public void OnClickSpectate()
    {
        // A non-null controller means the fight is still running and can be spectated; otherwise
        // only a fight-finished hint appears.
        if (FightManager.Instance.Controller != null)
        {
            var uiSpectateView = UIViewManager.ShowView("UISpectateView") as UISpectateView;
            uiSpectateView?.SetSpectatorSpentTime(_spentTime);
        }
        else
        {
            HintUtility.ShowHint(Language.FightFinished);
        }
    }
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Subscribed here and removed in DoCloseStart, so settle messages only reach this view
        // while it is open.
        FightManager.Instance.OnNotifyPVPFightSettleMsg += OnNotifyFightSettleMsg;
    }
    protected override void DoCloseStart()
    {
        _showing = false;
        var fightController = FightManager.Instance.Controller;
        if (fightController != null)
        {
            // Quits a fight that is still running when the screen closes and shows a hint for the
            // returned error code.
            var ret = fightController.Quit();
            HintUtility.ShowHintAtErrorCode(ret);
        }

        FightManager.Instance.OnNotifyPVPFightSettleMsg -= OnNotifyFightSettleMsg;
        base.DoCloseStart();
    }

    private void OnNotifyFightSettleMsg(FightManager _, INotifyFightSettleMsg settleResult)
    {
        SetSettleData(settleResult);
    }

    protected override void DoSetSettleData(in INotifyFightSettleMsg data)
    {
        _spentTime = data.SpentTime;
        // Hints are hidden only for the first settle data after opening; later updates keep
        // whatever PlayAnima or the competition filler already showed.
        if (!_showing)
        {
            competitionHint.SetActive(false);
            winnerHint.SetActive(false);
            loserHint.SetActive(false);
        }

        IsCompetitionMode = false;
        IsWinner = false;
        FightId = data.FightId;
       
        var map = MapManager.Instance.GetMapByName(data.MapName);
        // isClearMode is true on maps that are not props mode, so the clear label shows only on
        // props maps and the spent-time label on the rest.
        var isClearMode = !map.IsPropsMode;
        clearLabel.SetActive(!isClearMode);
        spentTimeLabel.SetActive(isClearMode);

        // The message is cast to the mode's concrete type, so a message that does not match the
        // map's GameMode throws InvalidCastException; other game modes add no rows and leave both
        // flags false.
        switch (map.GameMode)
        {
            case GameMode.Fun:
                SetFunModeSettleData(map, (NotifyFunModeSettleMsg)data);
                break;
            case GameMode.Competition:
                IsCompetitionMode = true;
                SetCompetitionModeSettleData(map, (NotifyCompetitionModeSettleMsg)data);
                break;
            case GameMode.Room:
                SetRoomModeSettleData(map, (NotifyRoomModeSettleMsg)data);
                break;
        }

        // Spectating is offered only on non-props maps while the battle is still going and the
        // player has not quitted.
        if (!map.IsPropsMode && !data.BattleEnded && !data.Quitted)
        {
            spectateBtn.SetActive(true);
        }
        else
        {
            spectateBtn.SetActive(false);
        }
        _showing = true;
    }

    private void SetCompetitionModeSettleData(Map map, NotifyCompetitionModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        competitionHint.SetActive(true);
        // Orders rows by ascending Ranking, e.g. ranks 3, 1, 2 become 1, 2, 3.
        data.Results.Sort((a, b) => a.Ranking - b.Ranking);
        scoreLabel.text = Language.Division;

        // Finds the entry with the smallest SpentTime, and only that user's row gets the
        // first-place flag. Aggregate without a seed throws on an empty Results list. On a tie the
        // later entry wins, e.g. two times of 40 select the second.
        var first = data.Results.Aggregate((a, b) => a.SpentTime < b.SpentTime ? a : b);
        foreach (var item in data.Results)
        {
            if (item.UserId == myUserId)
            {
                // Only my own row opens the division settle popup, passing whether my union won,
                // my DivisionExp and my Score.
                var settle = (CompetitionModeSettleView) UIViewManager.ShowView("CompetitionModeSettleView");
                settle.SetData(data.WinnerUnion == item.Union, item.DivisionExp, item.Score);
            }

            Debug.LogFormat("competition : rank={0};score={1}", item.Ranking, item.Score);
            // Duplicate user IDs are logged and skipped, so each user has at most one row.
            if (CheckUserRepetition(playerRecordsRoot, item.UserId))
                continue;
            var record =
                this.GetRecordItem<SoloModeFightRecordItem>("Views/Fight/SoloModeFightRecordItem", playerRecordsRoot);
            record.SetSettleData(map, first.UserId == item.UserId, data.FightId, data.BattleEnded, data.RaceRecord,
                in item);
        }
    }

    private void SetFunModeSettleData(Map map, NotifyFunModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        data.Results.Sort((a, b) => a.Ranking - b.Ranking);
        scoreLabel.text = Language.Score;
        var first = data.Results.Aggregate((a, b) => a.SpentTime < b.SpentTime ? a : b);
        foreach (var item in data.Results)
        {
            if (CheckUserRepetition(playerRecordsRoot, item.UserId))
                continue;
            var record =
                this.GetRecordItem<SoloModeFightRecordItem>("Views/Fight/SoloModeFightRecordItem", playerRecordsRoot);
            record.SetSettleData(map, first.UserId == item.UserId, data.FightId, data.BattleEnded, data.RaceRecord,
                in item);
        }
    }

    private void SetRoomModeSettleData(Map map, NotifyRoomModeSettleMsg data)
    {
        var myUserId = PlayerManager.MyUserId;
        foreach (var item in data.Results)
        {
            // 当我的ID 等于结算的ID && 占领点的联盟ID 等于我的联盟ID
            if (item.UserId == myUserId && data.WinnerUnion == item.Union)
            {
                IsWinner = true;
            }
        }

        data.Results.Sort((a, b) => a.Ranking - b.Ranking);
        scoreLabel.text = Language.Score;
        var first = data.Results.Aggregate((a, b) => a.SpentTime < b.SpentTime ? a : b);
        foreach (var item in data.Results)
        {
            if (CheckUserRepetition(playerRecordsRoot, item.UserId))
                continue;
            var record =
                this.GetRecordItem<SoloModeFightRecordItem>("Views/Fight/SoloModeFightRecordItem", playerRecordsRoot);
            record.SetSettleData(map, first.UserId == item.UserId, data.FightId, data.BattleEnded, data.RaceRecord,
                item);
        }
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        // Competition mode skips the delayed win/lose hint because its filler already showed
        // competitionHint.
        if (!IsCompetitionMode)
            StartCoroutine(PlayAnima(IsWinner, animaDelay));
        // Exactly one of the two sounds plays, chosen by IsWinner.
        if (IsWinner)
        {
            UISound.GetInstance().PlayOneShot(winSettleSound);
        }

        if (!IsWinner)
        {
            UISound.GetInstance().PlayOneShot(loseSettleSound);
        }
    }

    protected override void GetItems(List<FightRecordBaseItem> items)
    {
        // Includes inactive children, unlike the search in CheckUserRepetition.
        playerRecordsRoot.GetComponentsInChildren<FightRecordBaseItem>(true, items);
    }

    private IEnumerator PlayAnima(bool isWin, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);

        winnerHint.SetActive(isWin);
        loserHint.SetActive(!isWin);
    }

    public void OnClickShare()
    {
        // Share text follows IsWinner: win content for a winner, lose content otherwise.
        if(IsWinner)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareWinContent);
        }
        if (!IsWinner)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareLoseContent);
        }
    }
    // 检查是否站位有重推
    private bool CheckUserRepetition(Transform recordsRoot, int userId)
    {
        // The parameterless overload only finds active record items, so inactive rows are not
        // counted as duplicates.
        var resultItems = recordsRoot.GetComponentsInChildren<SoloModeFightRecordItem>();
        foreach (var resultItem in resultItems)
        {
            if (resultItem.UserId == userId)
            {
                Debug.LogError("SoloModeFightRecordItem UserId:" + userId + " Repeat");
                return true;
            }
        }

        return false;
    }
}
