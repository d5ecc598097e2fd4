/*
 * Rank screen that hosts five ranking pages and a shared preview of one selected player. Opening
 * the view initialises every page, switches the default type and rank toggles on, and queries this
 * week's score ranks. Closing clears every page and hides the avatar. Each OnClick…Item handler
 * stores the clicked row's user id and nick name and shows that player's fashion on the avatar.
 * OnClickSpace then opens the player space view for that id.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using Models;

public class UIRankView : UIBaseView {
    public const string VIEW_NAME = "UIRankView";

    public Text m_labActiveNickName;
    public Toggle m_togDefaultType;
    public Toggle m_togDefaultRank;
    public Avatar m_Avatar;

    public UIRankScorePage m_ScorePage;
    public UIRankDivisionPage m_DivPage;
    public UIRankPVEStarPage m_StarPage;
    public UIRankPVEPassPage m_PassPage;
    public UIRankSpeedPage m_SpeedPage;

    //保存当前被点击item的用户ID
    int m_ActiveUserId;

    /// <summary>
    /// The pages are initialised before the default toggles are set and the first score query is
    /// sent. UIRankSpeedPage.Init, for example, subscribes its result handler here.
    /// </summary>
    protected override void DoOpenComplete() {
        m_ScorePage.Init();
        m_DivPage.Init();
        m_StarPage.Init();
        m_PassPage.Init();
        m_SpeedPage.Init();
        m_togDefaultType.isOn = true;
        m_togDefaultRank.isOn = true;
        m_ScorePage.OnClickQueryScore(ScoreRankType.ThisWeek);

        base.DoOpenComplete();
    }

    protected override void DoOpenStart() {
        base.DoOpenStart();
    }

    public override void Display() {
        base.Display();
    }

    /// <summary>
    /// These Clear calls pair with the Init calls in DoOpenComplete. For the speed page, Clear
    /// unsubscribes from LineGridRaceManager, so a closed view receives no rank results.
    /// </summary>
    protected override void DoCloseStart() {
        m_DivPage.Clear();
        m_ScorePage.Clear();
        m_StarPage.Clear();
        m_PassPage.Clear();
        m_SpeedPage.Clear();
        Misc.SetActive(m_Avatar.gameObject, false);

        base.DoCloseStart();
    }


    public void OnClickRankSpeedItem(UIRankSpeedItem RSI) {
        m_ActiveUserId = RSI.m_LGR.UserId;
        m_labActiveNickName.text = RSI.m_labNickName.text;
        m_Avatar.Refresh(RSI.m_LGR.Fashion);
        Misc.SetActive(m_Avatar.gameObject, true);
    }
    public void OnClickScoreRankItem(UIRankScoreItem SR) {
        m_ActiveUserId = SR.m_ScoreRank.UserId;
        m_labActiveNickName.text = SR.m_labNickName.text;
        m_Avatar.Refresh(SR.m_ScoreRank.Fashion);
        Misc.SetActive(m_Avatar.gameObject, true);
    }

    /// <summary>
    /// A zero or negative id falls back to the local player's own space. This includes the case
    /// where no row has been clicked, because the field starts at 0.
    /// </summary>
    public void OnClickSpace() {
        if (m_ActiveUserId > 0) {
            UIPlayerSpaceView space = UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView;
            space.CustomAction("togHome");
            space.QueryInfo(m_ActiveUserId);
        } else {
            UIPlayerSpaceView space = UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView;
            space.CustomAction("togHome");
            space.QueryInfo(PlayerManager.MyUserId);
        }
    }

    public void OnClickDivRankItem(UIRankDivisionItem obj) {
        m_ActiveUserId = obj.m_DivisionRank.UserId;
        m_labActiveNickName.text = obj.m_labNickName.text;
        m_Avatar.Refresh(obj.m_DivisionRank.Fashion);
        Misc.SetActive(m_Avatar.gameObject, true);
    }

    public void OnClickPVEPassItem(UIRankPVEItem obj) {
        m_ActiveUserId = obj.m_PassRank.UserId;
        m_labActiveNickName.text = obj.m_labNickName.text;
        m_Avatar.Refresh(obj.m_PassRank.Fashion);
        Misc.SetActive(m_Avatar.gameObject, true);
    }

    public void OnClickPVEStarItem(UIRankPVEItem obj) {
        m_ActiveUserId = obj.m_StarRank.UserId;
        m_labActiveNickName.text = obj.m_labNickName.text;
        m_Avatar.Refresh(obj.m_StarRank.Fashion);
        Misc.SetActive(m_Avatar.gameObject, true);
    }
}
