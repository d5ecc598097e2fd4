/*
 * Fight mode menu. Ranked play is locked until the player's MaxScore reaches ScoreOfMatchFight
 * from Misc.json: below it, a mask covers the rank button and the click handler refuses with a
 * hint. Ranked and quick play start a quick match through FightMatchManager, while fun and room
 * play create a room through RoomManager. Every request shows a hint for its return code and, on
 * success, a Waiting overlay. Passing "Fun" as open params or as a custom action goes straight to
 * creating a fun room.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;

public class UIChooseFightModeView : UIBaseView
{
    public static string VIEW_NAME = "UIChooseFightModeView";
    public Button m_BtnRank;
    public Image m_imgRankMask;
    public Text m_labRanMaskText;

    [SerializeField]
    private IntObserver maxScoreObserver;

    public override void CustomAction(string Param)
    {
        Debug.Log(Param);
        if (Param=="Fun")
        {
            OnClickFun();
        }
    }

    protected override void DoParseOpenParams(string paramsStr)
    {
        if (paramsStr == "Fun")
        {
            OnClickFun();
        }
    }


    public void OnClickHelp()
    {
        UIViewManager.ShowView(UIHelpView.VIEW_NAME);
    }

    public void OnClickContest()
    {
        UIViewManager.ShowView("UIContestListView");
    }

    public void OnClickReturn()
    {

        this.Close();
    }

    public void OnClickPVE()
    {
        HintUtility.ShowHint(Language.InTheDeveloping);
    }

    bool m_bQuick = false;

    protected override void DoOpenStart()
    {
        m_bQuick = false;
        base.DoOpenStart();

        UpdateMarkStatus(PlayerManager.Instance.MyPlayer.MaxScore);
        // The mask is set from the current MaxScore before observing starts, and observing ends in
        // DoCloseStart.
        maxScoreObserver.StartObserve(PlayerManager.Instance.MyPlayer);
    }

    protected override void DoCloseStart()
    {
        maxScoreObserver.StopObserve(PlayerManager.Instance.MyPlayer);
        base.DoCloseStart();
    }

    private void UpdateMarkStatus(int maxScore)
    {
        int scoreLevel = Common.ConfigManager.Instance.Get<Models.Misc>("Misc.json").ScoreOfMatchFight;
        ScoreItem scoreItem = ScoreManager.Instance.GetItem(scoreLevel);
        // The hint names the score item that matches the threshold. For example, with a threshold
        // of 1000 and a max score of 800, active is false and the mask stays visible.
        m_labRanMaskText.text = string.Format(Language.RankLevelHint
            , scoreItem.Name);
        bool active = maxScore >= scoreLevel;
        Misc.SetActive(m_imgRankMask.gameObject, !active);
    }

    public void OnPlayerMaxScoreChanged(int maxScore)
    {
        UpdateMarkStatus(maxScore);
    }

    public void OnClickRank()
    {
        // The threshold is read from config again on each click rather than cached.
        int scoreLevel = Common.ConfigManager.Instance.Get<Models.Misc>("Misc.json").ScoreOfMatchFight;
        if (PlayerManager.Instance.MyPlayer.MaxScore < scoreLevel)
        {
            HintUtility.ShowHint(Language.UnlockMode);
            return;
        }

        // Ranked play selects a Competition map from the "LastStand" scheme, while OnClickQuick
        // selects a Fun map from "Solo".
        Map map = MapSelector.Instance.Select(GameMode.Competition, "LastStand", PropsModeOption.Have);
        int errorCode = FightMatchManager.Instance.StartQuickMatch(map.Name);
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickFun()
    {
        CreateRoom("Solo", "Match", GameMode.Fun, PropsModeOption.Have);
    }

    public void OnClickRoom()
    {
        CreateRoom("Solo", "Solo", GameMode.Room, PropsModeOption.Have);
    }

    private void CreateRoom(
       string MapScheme,
       string RoomScheme,
       GameMode Mode,
       PropsModeOption Option
        )
    {
        Map map = MapSelector.Instance.Select(Mode, MapScheme, Option);
        RoomOption option = new RoomOption();
        option.PropsModeOption = Option;
        int errorCode = 0;
        // Room mode takes the room scheme from the selected map, and other modes use the scheme
        // argument. So OnClickFun creates a "Match" room on a map chosen from the "Solo" scheme.
        if (Mode == GameMode.Room)
        {
            errorCode = RoomManager.Instance.AddRoom(map.RoomScheme, map.Name, option); 
        }
        else
        {
            errorCode = RoomManager.Instance.AddRoom(RoomScheme, map.Name, option);
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickQuick()
    {
        Map map = MapSelector.Instance.Select(GameMode.Fun, "Solo", PropsModeOption.Have);
        int errorCode = FightMatchManager.Instance.StartQuickMatch(map.Name);
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            Waiting.Show();
        }
    }
}
