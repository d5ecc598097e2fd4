/*
 * Shows the player's result after a last-stand fight. CustomAction stores the settle message and
 * fills in the ranking title, head icon, counts and score breakdown. It also opens the division
 * settle popup. DoMatchAgain, DoReplay and OnClickShare read what it stored, so it must run first.
 * Match again either starts a quick match or, inside a room, lets the room owner restart through
 * the room view.
 */
using System;
using System.Collections.Generic;
using AppCore;
using MessagePack;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using UI.View;

public class UILastStandModeSettleView : BaseFightResultView
{
    public const string VIEW_NAME = "UILastStandModeSettleView";

    [SerializeField] private GameObject _winBgp;
    [SerializeField] private Text      _winTitle;
    [SerializeField] private GameObject _loseBgp;
    [SerializeField] private Text      _loseTitle;
    [SerializeField] private HeadIcon  _headIcon;
    [SerializeField] private Text      _nickName;
    [SerializeField] private Text      _defeatCount;
    [SerializeField] private Text      _eraseCellCount;
    [SerializeField] private Text      _maxComboCount;
    [SerializeField] private Text      _score;
    [SerializeField] private Text      _rankingScore;
    [SerializeField] private Text      _eraseScore;
    [SerializeField] private Text      _fightScore;

    private long   _fightId;
    private byte[] _replayData;
    private NotifyLastStandSettleMsg result;
    public override void CustomAction(object param)
    {
        result          = (NotifyLastStandSettleMsg) param;
        _fightId        = result.FightId;
        _replayData     = result.ReplayData;
        _winBgp.gameObject.SetActive(false);
        _loseBgp.gameObject.SetActive(false);
        // Ranks 1 to 6 use the win background and title, and rank 7 and below use the lose ones.
        // This is separate from result.IsWin, which drives the division popup and share text.
        var isWin = result.Ranking < 7;
        var go    = isWin ? _winBgp: _loseBgp;
        var t     = isWin ? _winTitle: _loseTitle;
        // 我的排名是
        t.text = string.Format(Language.YourRankIs, result.Ranking);
        go.gameObject.SetActive(true);
        _nickName.text       = result.PlayerInfo.NickName;
        _headIcon.Refresh(result.PlayerInfo.HeadIcon, result.PlayerInfo.HeadFrame);
        _defeatCount.text    = result.DefeatedUnionsId.Count.ToString();
        _eraseCellCount.text = result.EraseCellCount.ToString();
        _maxComboCount.text  = result.MaxCombo.ToString();
        // Total score is the sum of the three parts, e.g. fight 100, rank 50 and erase 30 show
        // 180; that total is also passed to the division popup.
        var s = result.FightScore + result.RankScore + result.EraseScore;
        _score.text       = s.ToString();
        _rankingScore.text = result.RankScore.ToString();
        _eraseScore.text = result.EraseScore.ToString();
        _fightScore.text = result.FightScore.ToString();
        var v = (CompetitionModeSettleView) UIViewManager.ShowView("CompetitionModeSettleView");
        v.SetData(result.IsWin, result.DivisionExp, s);
    }

    protected override void DoMatchAgain(UIBaseView view)
    {
        if (RoomManager.Instance.Room == null)
        {
            // 匹配
            var map = MapSelector.Instance.Select(GameMode.LastStand, "LastStand", PropsModeOption.Have);
            // A zero return means matching started, so the waiting overlay appears; any other code
            // only shows its hint.
            int ret = FightMatchManager.Instance.StartQuickMatch(map.Name);
            HintUtility.ShowHintAtErrorCode(ret);
            if (ret == 0)
            {
                Waiting.Show();
            }
        }
        else
        {
            // Inside a room only the owner restarts, by pressing start on the room view; other
            // members get no action.
            if (RoomManager.Instance.Room.Owner.IsOwner)
            {
                var roomView = (UIRoomView) UIViewManager.GetInstance().GetView("UIRoomView");
                roomView.OnClickStart();
            }
        }
    }

    protected override void DoReplay()
    {
        try
        {
            // Replay data is a MessagePack list of ReplayRecord; any failure while decoding or
            // opening the replay is logged and swallowed.
            var record = MessagePackSerializer.Deserialize<List<ReplayRecord>>(_replayData);
            var player = new FightReplayPlayer(_fightId, record);
            var view   = (FightReplayView) UIViewManager.ShowView("FightReplayView");
            view.SetPlayer(player);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    public void OnClickShare()
    {
        // Rankings outside 2 to 12 show nothing unless result.IsWin is set.
        if (result.IsWin)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareRankWinContent);
        }
        // （2-6）排名在第2-6名时，展示内容
        if (result.Ranking >= 2 && result.Ranking <= 6)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareLoseContent);
        }
        // （7-12）排名在第7-12名时，展示内容
        if (result.Ranking >= 7 && result.Ranking <= 12)
        {
            UICropScreenView.ShowCropScreenView(Language.ShareLowRankContent);
        }
    }
}
