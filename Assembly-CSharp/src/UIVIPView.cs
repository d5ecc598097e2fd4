/*
 * Drives the VIP screen, which shows growth progress, privileges, expiry and the daily and weekly
 * gift buttons for one VIP level. Opening the view subscribes to shop purchase, VIP award and
 * props-use events, and closing it unsubscribes the same five handlers. Each handler looks up the
 * player's current level from VipGrowth and calls RefreshData again. Award claims and VIP card use
 * show the Waiting overlay when the request is accepted, and the matching event handler hides it.
 * On open, if the player holds a props whose entity type is PlayerVipProps, a dialog offers to use
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using Live;
using Models;
using System;

/// <summary>
/// VIP界面
/// </summary>
public class UIVIPView : UIBaseView
{
    public static string VIEW_NAME = "UIVIPView";

    /// <summary>
    /// Tab names that can reach ActivePage through CustomAction or the open parameters.
    /// </summary>
    public static string PAGE_SERVICE = "togService";
    public static string PAGE_MY_SERVICE = "togMyService";
    public static string PAGE_PERSONAL = "togPersonal";
    public static string PAGE_FAMILY = "togFamily";

    public UITabPage m_TabPage; //标签页

    public Text m_labGrowPoint; //我的vip成长值标签
    public Text m_labGrowPointRate; //成长值速率标签
    public Text m_labGrowDescript; //成长描述标签
    public Text m_labTimeOutDate; //到期时间
    public Text m_labBtnBuy; //兑换按钮标签
    public Text m_labBtnBuyPersonal; //兑换按钮标签
    public Text m_labBtnBuyFamily; //兑换按钮标签
    public Text m_labSlide; //当前成长/升级所需成长
    public Image m_DayAward;//每日礼包奖励图片
    public Image m_WeekAwards;//每周礼包奖励图片
    public Text m_labBtnDayAward; //每日礼包按钮文字
    public Text m_labBtnWeekAward;//每周礼包按钮文字
    public Button m_btnDayAward;//每日礼包按钮
    public Button m_btnWeekAward;//每周礼包按钮
    public Image m_imgAnimal;
    public Sprite m_sprVIPAnimal;
    public Sprite m_sprNotVipAnimal;
    public Slider m_Slider;
    public Image m_imgHandle;
    public Image m_imgSliderFill;
    public Sprite m_sprSliderFillH;
    public Sprite m_sprSliderFillL;
    public Text m_myVipLevel;
    public Image m_imgTimeOut;

    public UnityEngine.U2D.SpriteAtlas m_SA;
    public UIVIPPrivilege[] m_Privileges; //特权区域
    public UIVIPFamilyPrivilege[] m_FamilyPrivileges; //家族特权区域

    /// <summary>
    /// Report hooks fired when the dialog to use a VIP card is shown, and when a VIP card use
    /// succeeds.
    /// </summary>
    [SerializeField]
    private UIClickReportGuideStep _remindUseVipPropsReportGuideStep;

    [SerializeField]
    private UIClickReportGuideStep _useVipPropsResultReportGuideStep;


    public void OnClickDayPreview()
    {
        // Previews the daily gifts of the level that matches the player's current growth.
        Player Player = PlayerManager.Instance.MyPlayer;
        UIAwardView.ShowAwardView(VipLevelManager.Instance.GetItem(Player.VipGrowth).DailyAwards, Language.AwardPreview);
    }
    public void OnClickWeekPreview()
    {
        Player Player = PlayerManager.Instance.MyPlayer;

        UIAwardView.ShowAwardView(VipLevelManager.Instance.GetItem(Player.VipGrowth).WeeklyAwards, Language.AwardPreview);
    }
    /// <summary>
    /// Both entries pass the string straight to the tab page, which selects a page by that name.
    /// </summary>
    public override void CustomAction(string Param)
    {
        m_TabPage.ActivePage(Param);
    }
    protected override void DoParseOpenParams(string paramsStr)
    {
        m_TabPage.ActivePage(paramsStr);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        ShopManager.Instance.OnBuyGoods += OnBuyGoods;
        ShopManager.Instance.OnNotifyBuyMoneyGoods += OnNotifyBuyMoneyGoods;
        VipManager.Instance.OnTakeVipDailyAward += OnTakeVipDailyAward;
        VipManager.Instance.OnTakeVipWeeklyAward += OnTakeVipWeeklyAward;

        PropsManager.Instance.OnUse += OnUse;

        Player Player = PlayerManager.Instance.MyPlayer;
        VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);

        // Every child toggle page is deactivated first, so only pages that the tab page activates
        // are shown.
        var subPaeges = GetComponentsInChildren<UITogglePage>();
        foreach(var subPage in subPaeges)
        {
            subPage.gameObject.SetActive(false);
        }

        RefreshData(VIPItem.Level);

        var vipProps = GetVIPProps();
        // The prompt appears only while m_ShowVipDialog is still true; declining it clears the
        // flag, so later opens of this instance skip it.
        if (vipProps != null && m_ShowVipDialog)
        {
            _remindUseVipPropsReportGuideStep.OnClickReport();

            // 提醒打开Vip卡
            ConfirmDialogView.Confirm(Language.ConfirmUseVipCard, (ok) =>
            {
                if (ok)
                {
                    // Uses one VIP card. A zero error code means the request went out, and OnUse
                    // hides the overlay shown here.
                    var error = PropsManager.Instance.Use(vipProps.Id, 1);
                    HintUtility.ShowHintAtErrorCode(error);

                    if (error == 0)
                    {
                        Waiting.Show();
                    }
                }
                else
                {
                    m_ShowVipDialog = false;
                }

            }, true);
        }
    }

    private void OnUse(PropsManager arg1, int arg2, PropsDefine arg3)
    {
        Waiting.Hide();
        Player Player = PlayerManager.Instance.MyPlayer;
        VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
        RefreshData(VIPItem.Level);

        // OnUse runs for any props used; the report fires only on a zero result for a VIP card.
        if (arg2 == 0 && arg3.EntityType == "PlayerVipProps")
        {
            _useVipPropsResultReportGuideStep.OnClickReport();
        }
    }
    
    /// <summary>
    /// Returns the first record whose define has the PlayerVipProps entity type, or null when the
    /// player holds none.
    /// </summary>
    private PropsRecord GetVIPProps()
    {
        var myPropsRecords = PlayerManager.Instance.MyPlayer.PropsRecords;
        foreach (var propsRecordsKey in myPropsRecords)
        {
            var propsRecord = propsRecordsKey.Value;
            if (propsRecord.Define.EntityType == "PlayerVipProps")
            {
                return propsRecord;
            }
        }

        return null;
    }


    /// <summary>
    /// Detaches the same handlers attached in DoOpenStart, so a closed view receives no more
    /// refreshes.
    /// </summary>
    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
        VipManager.Instance.OnTakeVipDailyAward -= OnTakeVipDailyAward;
        VipManager.Instance.OnTakeVipWeeklyAward -= OnTakeVipWeeklyAward;
        ShopManager.Instance.OnNotifyBuyMoneyGoods -= OnNotifyBuyMoneyGoods;
        PropsManager.Instance.OnUse -= OnUse;

    }

    /// <summary>
    /// Purchase callbacks only refresh the page for the player's current level.
    /// </summary>
    private void OnNotifyBuyMoneyGoods(ShopManager arg1, int arg2, GoodsDefine arg3)
    {
        Player Player = PlayerManager.Instance.MyPlayer;
        VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
        RefreshData(VIPItem.Level);
    }

    /// <summary>
    /// Award callbacks hide the overlay and show the error hint whatever the result; only a success
    /// shows the gifts received and refreshes the page.
    /// </summary>
    private void OnTakeVipWeeklyAward(VipManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            Player Player = PlayerManager.Instance.MyPlayer;
            VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
            UIAwardView.ShowAwardView(VIPItem.WeeklyAwards, Language.GetAward);
            RefreshData(VIPItem.Level);
        }
    }

    void OnTakeVipDailyAward(VipManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            Player Player = PlayerManager.Instance.MyPlayer;
            VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
            UIAwardView.ShowAwardView(VIPItem.DailyAwards, Language.GetAward);
            RefreshData(VIPItem.Level);
        }
    }
    void OnBuyGoods(ShopManager arg1, int arg2, GoodsDefine arg3)
    {
        Player Player = PlayerManager.Instance.MyPlayer;
        VipLevelItem VIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
        RefreshData(VIPItem.Level);
    }

    public void OnClickBuyFamilyVIP()
    {
        Main.ShowBuyFamilyVipView();
    }

    public void OnClickBuy()
    {
        Main.ShowBuyVipView();
    }
    /// <summary>
    /// A valid VIP player sends the daily claim at once. Other players get a confirm dialog that
    /// opens the buy view when the VIPBuyBtn switch passes; otherwise they only see a hint that VIP
    /// cannot be bought.
    /// </summary>
    public void OnClickTakeDayAward()
    {
        if (PlayerManager.Instance.MyPlayer.IsValidVip)
        {
            int Error = VipManager.Instance.TakeVipDailyAward();
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
        else
        {
            if (SwitchButtonMask.Check(SwitchNames.VIPBuyBtn))
            {
                ConfirmDialogView.Confirm(Language.NotVIPHint, (bool ok) =>
                {
                    if (ok)
                    {
                        OnClickBuy();
                    }
                }, true);
                return;
            }

            HintUtility.ShowHint(Language.CanNotBuyVIPHint);
        }        
    }
    /// <summary>
    /// Same flow as the daily claim, applied to the weekly gift.
    /// </summary>
    public void OnClickTakeWeekAward()
    {
        if (PlayerManager.Instance.MyPlayer.IsValidVip)
        {
            int Error = VipManager.Instance.TakeVipWeeklyAward();
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {

                Waiting.Show();
            }
        }
        else
        {
            if (SwitchButtonMask.Check(SwitchNames.VIPBuyBtn))
            {
                ConfirmDialogView.Confirm(Language.NotVIPHint, (bool ok) =>
                {
                    if (ok)
                    {
                        OnClickBuy();
                    }
                }, true);

                return;
            }

            HintUtility.ShowHint(Language.CanNotBuyVIPHint);
        }
    }
    /// <summary>
    /// Renders the page for one 1-based VIP level and compares it with the player's own level from
    /// VipGrowth. Icons, slider, privileges and the growth total follow Level. Everything else
    /// depends on whether the player has never had VIP, holds a valid VIP, or has an expired one.
    /// </summary>
    public void RefreshData(int Level)
    {
        Player Player = PlayerManager.Instance.MyPlayer;
        Family MyFami = FamilyManager.Instance.MyFamily;

        // Level is 1-based, so level 1 reads table index 0; Level must lie between 1 and the table
        // size.
        VipLevelItem VIPItem = VipLevelManager.Instance.Table[Level - 1];
        m_DayAward.sprite = m_SA.GetSprite(VIPItem.DailyAwardIcon);
        m_WeekAwards.sprite = m_SA.GetSprite(VIPItem.WeeklyAwardIcon);
        VipLevelItem MyVIPItem = VipLevelManager.Instance.GetItem(Player.VipGrowth);
        // Sets the slider fill. The player's own level shows growth over that level's UpGrowth, so
        // 50 of 200 gives 0.25. Levels below the player's show full and levels above show empty.
        if (MyVIPItem.Level == Level)
        {
            m_Slider.value = ((float)Player.VipGrowth) / (float)VIPItem.UpGrowth;
        }
        else if (MyVIPItem.Level > Level)
        {
            m_Slider.value = 1;
        }
        else
        {
            m_Slider.value = 0;
        }

        // Sum of UpGrowth over all levels up to and including Level. For example, with UpGrowth
        // values 100 and 200, Level 2 gives 300.
        int CurUpGrowth = 0;
        for (int i = 0; i < Level; ++i)
        {
            CurUpGrowth += VipLevelManager.Instance.Table[i].UpGrowth;
        }
        m_labGrowPoint.text = Player.VipGrowth.ToString() + Language.Point;
        m_labSlide.text = string.Format("{0}/{1}", Player.VipGrowth.ToString(), CurUpGrowth.ToString());

        // Each privilege widget reads the entry at its own index, so the level's BasePrivileges
        // and FamilyOwnerPrivileges need at least as many entries as the widget arrays.
        for (int i = 0; i < m_Privileges.Length; ++i)
        {
            m_Privileges[i].Refresh(VIPItem.BasePrivileges[i]);
        }
        for (int i = 0; i < m_FamilyPrivileges.Length; ++i)
        {
            m_FamilyPrivileges[i].Refresh(VIPItem.FamilyOwnerPrivileges[i]);
        }

        // A timestamp above zero means VIP was bought at some point; zero or less takes the
        // never-bought branch at the end.
        if (Player.VipExpiredTimestamp > 0)
        {
            var misc = Common.Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
            m_myVipLevel.text = string.Format(Language.VIPLevel, VipLevelManager.Instance.GetItem(Player.VipGrowth).Level.ToString());
            Misc.SetActive(m_labTimeOutDate.gameObject, true);
            Misc.SetActive(m_imgHandle.gameObject, true);
            m_labBtnBuy.text = Language.BuyAgainVIP;
            m_labBtnBuyPersonal.text = Language.BuyAgainVIP;
            m_labBtnBuyFamily.text = Language.BuyNowVIP;
            if (Player.IsValidVip)
            {
                // Only a family owner sees the renew label on the family button; other players
                // keep the buy-now label set above.
                if (Main.IsFamilyOwner())
                {
                    m_labBtnBuyFamily.text = Language.BuyAgainVIP;
                }
                int DailyUpGrowth = 0;

                // A valid family VIP supplies the daily growth rate in place of the player's own.
                if (MyFami != null && MyFami.IsValidVip)
                {
                    DailyUpGrowth = MyFami.VipDailyUpGrowth;
                }
                else
                {
                    DailyUpGrowth = Player.VipDailyUpGrowth;
                }

                m_labGrowPointRate.text = string.Format(Language.VIPGrowRate, DailyUpGrowth.ToString());

                m_imgSliderFill.sprite = m_sprSliderFillH;
                m_imgTimeOut.gameObject.SetActive(false);
                m_imgAnimal.sprite = m_sprVIPAnimal;

                // A zero rate would divide by zero below, so the fixed value 999 is shown instead.
                if (DailyUpGrowth == 0)
                {
                    m_labGrowDescript.text = string.Format(Language.VIPGrowNextLevel, 999.ToString());
                }
                else
                {
                    Debug.Log( string.Format("{0}/{1}", VIPItem.UpGrowth.ToString(), DailyUpGrowth.ToString()));
                    // Uses integer division of this level's UpGrowth by the rate, so 300 at a rate
                    // of 40 shows 7.
                    m_labGrowDescript.text = string.Format(Language.VIPGrowNextLevel, (VIPItem.UpGrowth / DailyUpGrowth).ToString());
                }
                // The expiry timestamp becomes a local date shown as year-month-day without zero
                // padding.
                System.DateTime ExpiredTime = UnixTimestamp.ToDateTime(Player.VipExpiredTimestamp).ToLocalTime();
                string strTime = string.Format("{0}-{1}-{2}", ExpiredTime.Year, ExpiredTime.Month, ExpiredTime.Day);
                m_labTimeOutDate.text = string.Format(Language.VIPTimeOutDate, strTime);

                //领取礼包
                if (Player.HasVipDailyAward)
                {
                    m_btnDayAward.interactable = true;
                    m_labBtnDayAward.text = Language.TakeAward;
                }
                else
                {
                    m_btnDayAward.interactable = false;
                    m_labBtnDayAward.text = Language.AwardBeTaked;
                }

                if (Player.HasVipWeeklyAward)
                {
                    m_btnWeekAward.interactable = true;
                    m_labBtnWeekAward.text = Language.TakeAward;
                }
                else
                {
                    m_btnWeekAward.interactable = false;
                    m_labBtnWeekAward.text = Language.AwardBeTaked;
                }

                // Gift buttons appear only when the viewed level is the player's own level.
                bool bActive = Level == MyVIPItem.Level;

                Misc.SetActive(m_btnDayAward.gameObject, bActive);
                Misc.SetActive( m_btnWeekAward.gameObject, bActive);
            }
            else
            {
                Debug.Log("VIP过期!");
                m_imgSliderFill.sprite = m_sprSliderFillL;
                Misc.SetActive(m_imgHandle.gameObject, false);
                m_imgAnimal.sprite = m_sprNotVipAnimal;
                // The monthly growth loss shown here comes from the Misc.json config.
                int MonthlyDownGrowth = Common.Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").VipMonthlyDownGrowth;
                m_labGrowDescript.text = string.Format(Language.VIPGrowDown, MonthlyDownGrowth.ToString());
                m_labGrowPointRate.text = Language.VIPGrowStop;
                m_labTimeOutDate.text = Language.VIPTimeOut;
                m_labBtnDayAward.text = Language.NotOpenAwardVIP;
                m_labBtnWeekAward.text = Language.NotOpenAwardVIP;
                // After expiry the gift buttons stay clickable; the click handlers see an invalid
                // VIP and offer to buy instead of claiming.
                m_btnDayAward.interactable = true;
                m_btnWeekAward.interactable = true;
                Misc.SetActive(m_btnDayAward.gameObject, true);
                Misc.SetActive(m_btnWeekAward.gameObject, true);
                m_imgTimeOut.gameObject.SetActive(true);
            }
        }
        else
        {
            Debug.Log("没开通VIP!");
            m_imgSliderFill.sprite = m_sprSliderFillL;
            m_imgTimeOut.gameObject.SetActive(true);
            m_imgAnimal.sprite = m_sprNotVipAnimal;
            // As in the expired branch, clicks reach the not-VIP prompt in the claim handlers.
            m_btnDayAward.interactable = true;
            m_btnWeekAward.interactable = true;
            Misc.SetActive(m_labTimeOutDate.gameObject, true);
            m_labTimeOutDate.text = Language.NotBuyVIP;
            Misc.SetActive(m_imgHandle.gameObject, false); 
            m_labBtnBuy.text = Language.BuyNowVIP;
            m_labBtnBuyPersonal.text =Language.BuyNowVIP;
            m_labBtnBuyFamily.text = Language.BuyNowVIP;
            m_myVipLevel.text = Language.NotBuyVIP;
            m_labGrowPointRate.text = Language.VIPGrowStop;
            m_labGrowDescript.text = "";
            m_labBtnDayAward.text = Language.NotOpenAwardVIP;
            m_labBtnWeekAward.text = Language.NotOpenAwardVIP;
            m_Slider.value = 0;
            Misc.SetActive(m_btnDayAward.gameObject, true);
            Misc.SetActive(m_btnWeekAward.gameObject, true);
            
        }
    }

    public void OnClickHelp()
    {
        UIViewManager.ShowView(UIVIPHelpView.VIEW_NAME, null);
    }

    /// <summary>
    /// Set to false when the player declines the VIP card prompt, so this view instance does not
    /// ask again.
    /// </summary>
    private bool m_ShowVipDialog = true;
}
