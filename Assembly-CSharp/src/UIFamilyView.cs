/*
 * Shows the family list page or the family page depending on whether FamilyManager.MyFamily
 * exists, and passes family and VIP results to them. Opening subscribes to eight FamilyManager
 * events, two VipManager events and the player's PropertyChanged. It then calls Init and Refresh
 * on the family page and Init on the list page, and closing removes the same handlers and calls
 * both pages' Clear. Create, join, invite acceptance, leave and kick results go to DoJoinFamily or
 * DoLeaveFamily, which show the hint, hide the waiting indicator and swap the visible page on code
 * 0.
 */
using Models;
using AppCore;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.ComponentModel;
public class UIFamilyView : UIBaseView {
    public static string VIEW_NAME = "UIFamilyView";

    public UIFamilyListPage m_FamilyListPage;
    public UIFamilyPage m_FamilyPage;

    private bool hasFamily()
    {
        return Singleton<FamilyManager>.Instance.MyFamily != null;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        Singleton<FamilyManager>.Instance.OnCreateFamily += OnCreateFamily;
        Singleton<FamilyManager>.Instance.OnLeaveFamily += OnLeaveFamily;
        Singleton<FamilyManager>.Instance.OnNotifyJoinFamily += OnNotifyJoinFamily;
        Singleton<FamilyManager>.Instance.OnNotifyKickedoutFamily += OnNotifyKickedoutFamily;
        Singleton<FamilyManager>.Instance.OnAcceptJoinRequest += OnAcceptJoinRequest;
        Singleton<FamilyManager>.Instance.OnModifyIdentity += OnModifyIdentity;
        Singleton<FamilyManager>.Instance.OnModifyFamilyName += OnModifyFamilyName;
        Singleton<FamilyManager>.Instance.OnAcceptJoinInvite += OnAcceptJoinInvite;

        Singleton<VipManager>.Instance.OnTakeVipDailyAward += OnTakeVipDailyAward;
        Singleton<VipManager>.Instance.OnTakeVipWeeklyAward += OnTakeVipWeeklyAward;

        bool bHasFamily = this.hasFamily();
        Misc.SetActive(m_FamilyListPage.gameObject, !bHasFamily);
        Misc.SetActive(m_FamilyPage.gameObject, bHasFamily);

        // Both pages are initialised even when hidden, so their handlers stay attached while the
        // view is open. The family page's Refresh returns early when there is no family.
        this.m_FamilyPage.Init();
        this.m_FamilyPage.Refresh();

        this.m_FamilyListPage.Init();

        // Any change to a property of the local player rebuilds the family page.
        Singleton<PlayerManager>.Instance.MyPlayer.PropertyChanged += new PropertyChangedEventHandler(OnMyPlayerPropertyChanged);
    }

    protected override void DoCloseStart()
    {
        // Removing with a new delegate works because delegates bound to the same method and target
        // compare equal.
        Singleton<PlayerManager>.Instance.MyPlayer.PropertyChanged -= new PropertyChangedEventHandler(OnMyPlayerPropertyChanged);

        Singleton<FamilyManager>.Instance.OnCreateFamily -= OnCreateFamily;
        Singleton<FamilyManager>.Instance.OnLeaveFamily -= OnLeaveFamily;
        Singleton<FamilyManager>.Instance.OnNotifyJoinFamily -= OnNotifyJoinFamily;  // 被人接受进入家族
        Singleton<FamilyManager>.Instance.OnNotifyKickedoutFamily -= OnNotifyKickedoutFamily;  // 被人踢出家族
        Singleton<FamilyManager>.Instance.OnAcceptJoinRequest -= OnAcceptJoinRequest;
        Singleton<FamilyManager>.Instance.OnModifyIdentity -= OnModifyIdentity;
        Singleton<FamilyManager>.Instance.OnModifyFamilyName -= OnModifyFamilyName;
        Singleton<FamilyManager>.Instance.OnAcceptJoinInvite -= OnAcceptJoinInvite;

        Singleton<VipManager>.Instance.OnTakeVipDailyAward -= OnTakeVipDailyAward;
        Singleton<VipManager>.Instance.OnTakeVipWeeklyAward -= OnTakeVipWeeklyAward;

        this.hasFamily();

        this.m_FamilyPage.Clear();
        this.m_FamilyListPage.Clear();

        base.DoCloseStart();
    }


    /// <summary>
    /// A failed acceptance only hides the waiting indicator and shows no hint; success goes through
    /// DoJoinFamily with code 0.
    /// </summary>
    void OnAcceptJoinInvite(FamilyManager arg1, int Error)
    {
        Waiting.Hide();
        if (Error == 0)
        {
            DoJoinFamily(Error);
        }
    }

    void OnMyPlayerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        this.m_FamilyPage.Refresh();
    }


    /// <summary>
    /// After a successful claim the page is rebuilt, and the award view lists the weekly awards of
    /// the level found from the player's VipGrowth.
    /// </summary>
    void OnTakeVipWeeklyAward(VipManager arg1, int Error)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Error);

        // 领取福利成功
        if (Error == 0)
        {
            this.m_FamilyPage.Refresh();
            var player = Singleton<PlayerManager>.Instance.MyPlayer;
            var vipLevelItem = Singleton<VipLevelManager>.Instance.GetItem(player.VipGrowth);
            UIAwardView.ShowAwardView(vipLevelItem.WeeklyAwards, Language.GetAward);
        }
    }

    void OnTakeVipDailyAward(VipManager arg1, int Error)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Error);

        // 领取福利成功
        if (Error == 0)
        {
            this.m_FamilyPage.Refresh();
            var player = Singleton<PlayerManager>.Instance.MyPlayer;
            var vipLevelItem = Singleton<VipLevelManager>.Instance.GetItem(player.VipGrowth);
            UIAwardView.ShowAwardView(vipLevelItem.DailyAwards, Language.GetAward);
        }
    }

    /// <summary>
    /// Name, identity and join-request results refresh the page only on success, and show no hint
    /// either way.
    /// </summary>
    void OnModifyFamilyName(FamilyManager arg1, int Error)
    {
        if (Error == 0)
        {
            this.m_FamilyPage.Refresh();
        }
    }

    void OnModifyIdentity(FamilyManager arg1, int Error, int id)
    {
        if (Error == 0)
        {
            this.m_FamilyPage.Refresh();
        }
    }

    void OnAcceptJoinRequest(FamilyManager arg1, int Error, int id)
    {
        if (Error == 0)
        {
            this.m_FamilyPage.Refresh();
        }
    }

    /// <summary>
    /// Server notices carry no result code, so 0 is passed and the pages always switch.
    /// </summary>
    void OnNotifyKickedoutFamily(FamilyManager obj)
    {
        DoLeaveFamily(0);
    }

    void OnNotifyJoinFamily(FamilyManager obj)
    {
        DoJoinFamily(0);
    }

    /// <summary>
    /// Shows the hint first, then hides the waiting indicator. On code 0 it activates and refreshes
    /// the family page before hiding the list page.
    /// </summary>
    void DoJoinFamily(int Error)
    {
        HintUtility.ShowHintAtErrorCode(Error);

        Waiting.Hide();
        if (Error == 0)
        {
            Misc.SetActive(m_FamilyPage.gameObject, true);
            this.m_FamilyPage.Refresh();
            Misc.SetActive(m_FamilyListPage.gameObject, false);
        }
    }

    /// <summary>
    /// On code 0 the list page is shown again as it was, without a refresh.
    /// </summary>
    void DoLeaveFamily(int Error)
    {
        HintUtility.ShowHintAtErrorCode(Error);
        Waiting.Hide();
        if (Error == 0)
        {
            Misc.SetActive(m_FamilyPage.gameObject, false);
            Misc.SetActive(m_FamilyListPage.gameObject, true);
        }
    }

    void OnLeaveFamily(FamilyManager arg1, int Error)
    {
        DoLeaveFamily(Error);
    }

    void OnCreateFamily(FamilyManager arg1, int Error)
    {
        DoJoinFamily(Error);
    }

    public void OnClickHelp()
    {
        UITextDialogView.ShowTextDialog(Language.FamilyVIPHelpTitle, Language.FamilyVIPHelpText);
    }
}
