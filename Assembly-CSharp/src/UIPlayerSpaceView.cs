/*
 * Runs a player's personal space: a set of tab toggles that switch between a home profile page,
 * offline messages, photos and honours for one user id. QueryInfo sets that id and asks
 * PlayerController for the profile, and OnGetPlayerInfo sends only matching replies to the home
 * page. The tab handlers load their pages for the stored id, so it must be set before they do
 * useful work. DoOpenStart and DoCloseStart pair the event subscriptions and the pages' Init and
 * Clear calls.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerSpaceView : UIBaseView
{
    public const string VIEW_NAME = "UIPlayerSpaceView";
    public GameObject m_pnlTypes;
    public UIPlayerInfoHome m_InfoHome;
    public UIOfflineMessagePage m_OfflineMessagePage;
    public UIPhotoPage m_PhotoPage;
    public UIHonourPage m_HonourPage;


    /// <summary>
    /// The id whose space is shown. QueryInfo sets it, and it is compared with the local player's
    /// id to decide between own-space and other-player behaviour.
    /// </summary>
    int m_UserId;

    /// <summary>
    /// These values match tab toggle GameObject names, which ShowToggle looks up.
    /// </summary>
    public const string togHome = "togHome";
    public const string togPhoto = "togPhoto";
    public const string togAvatar = "togAvatar";
    public const string togHonour = "togHonour";
    public const string togOfflineMessage = "togOfflineMessage";

    public void QueryInfo(int UserId)
    {
        m_UserId = UserId;
        int Code = PlayerController.Instance.GetPlayerInfo(UserId);
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Waiting.Show();
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        PlayerController pc = PlayerController.Instance;
        pc.OnGetPlayerInfo += OnGetPlayerInfo;
        pc.OnModifyNickName += OnModifyNickName;
        pc.OnModifyAge += OnModifyAge;
        pc.OnModifySex += OnModifySex;
        pc.OnModifySignature += OnModifySignature;
        m_OfflineMessagePage.Init();
        m_PhotoPage.Init();
        m_HonourPage.Init();
    }

    /// <summary>
    /// CustomAction treats its parameter as a tab toggle name, for example "togHome" from the
    /// profile card.
    /// </summary>
    public override void CustomAction(string Param)
    {
        base.CustomAction(Param);
        ShowToggle(Param);
    }

    protected override void DoParseOpenParams(string paramsStr)
    {
        // "ShowSelf" opens the home tab on the local player's own profile. Any other string is
        // ignored.
        if (paramsStr == "ShowSelf")
        {
            ShowToggle(togHome);
            QueryInfo(PlayerManager.MyUserId);
        }
    }

    /// <summary>
    /// This clears every tab under m_pnlTypes and then turns on each toggle whose GameObject name
    /// equals Param. For example, ShowToggle("togPhoto") leaves only togPhoto on, while a name with
    /// no match leaves every tab off.
    /// </summary>
    void ShowToggle(string Param)
    {
        Toggle[] tgs = m_pnlTypes.GetComponentsInChildren<Toggle>();

        foreach (Toggle tg in tgs)
        {
            tg.isOn = false;
        }

        foreach (Toggle tg in tgs)
        {
            if (tg.name == Param)
            {
                tg.isOn = true;
            }
        }
    }

    private void OnModifySignature(PlayerController arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // Only a failed signature change fetches the profile again, so the page shows the stored
        // text. A success triggers no fetch.
        if (Code != 0)
        {
            PlayerController.Instance.GetPlayerInfo(m_UserId);
        }
    }

    protected override void DoCloseStart()
    {
        PlayerController pc = PlayerController.Instance;
        pc.OnGetPlayerInfo -= OnGetPlayerInfo;
        pc.OnModifyNickName -= OnModifyNickName;
        pc.OnModifyAge -= OnModifyAge;
        pc.OnModifySex -= OnModifySex;
        pc.OnModifySignature -= OnModifySignature;
        m_OfflineMessagePage.Clear();
        m_HonourPage.Clear();
        m_PhotoPage.Clear();
        base.DoCloseStart();
    }

    private void OnModifySex(PlayerController arg1, int Code)
    {
        // The profile is fetched again only while the local player's own space is shown, and this
        // happens for success and failure alike.
        if (m_UserId == PlayerManager.MyUserId)
            PlayerController.Instance.GetPlayerInfo(m_UserId);
    }

    private void OnModifyAge(PlayerController arg1, int Code)
    {
        if (m_UserId == PlayerManager.MyUserId)
            PlayerController.Instance.GetPlayerInfo(m_UserId);
    }

    private void OnModifyNickName(PlayerController arg1, int Code)
    {
        if (m_UserId == PlayerManager.MyUserId)
            PlayerController.Instance.GetPlayerInfo(m_UserId);
    }


    private void OnGetPlayerInfo(PlayerController arg1, int Code, PlayerInfo Info)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // A reply for another user, such as one requested by the profile card, is ignored here.
        if (Code == 0 && Info.UserId == m_UserId)
        {
            m_InfoHome.Refresh(Info);
        }
    }

    public void OnClickClose()
    {
        Close();
    }

    public void OnClickOfflinePage(bool Value)
    {
        if (Value)
        {
            Misc.SetActive(m_OfflineMessagePage.gameObject, true);
            // In one's own space the latest received messages are read. For another player, a page
            // of that player's received messages is requested and the spinner waits for it.
            if (PlayerManager.Instance.MyPlayer.UserId == m_UserId)
            {
                MessageBoard.Instance.ReadLatestReceivedItems();
            }
            else
            {
                int Code = MessageBoard.Instance.GetMoreOtherReceivedItems(m_UserId);
                HintUtility.ShowHintAtErrorCode(Code);
                if (Code == 0)
                {
                    Waiting.Show();
                }
            }

            // This runs right after the request above, before any reply can arrive.
            m_OfflineMessagePage.Refresh(m_UserId);
        }
    }

    public void OnClickHonour(bool Value)
    {
        if (Value)
        {
            Misc.SetActive(m_HonourPage.gameObject, true);
            m_HonourPage.Query(m_UserId);
        }
    }

    public void OnClickInTheDeveloping(bool Value)
    {
        if (Value)
        {
            HintUtility.ShowHint(Language.InTheDeveloping);
        }
    }

    /// <summary>
    /// The home page needs no work when its tab is chosen; OnGetPlayerInfo fills m_InfoHome.
    /// </summary>
    public void OnClickHome(bool Value)
    {
    }

    public void OnClickPhoto(bool Value)
    {
        if (Value)
        {
            Misc.SetActive(m_PhotoPage.gameObject, true);
            m_PhotoPage.QueryItems(m_UserId);
        }
    }
}
