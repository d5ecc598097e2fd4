/*
 * Lists the VIP renewal offers the local player can buy now and sends the selected one to
 * purchase. Each opening subscribes to the shop's purchase events, rebuilds the rows and reports
 * the view as opened, which the renew hint checks before showing itself. Closing unsubscribes.
 * Rows are pooled objects in a toggle group, sorted by Order, with the first one selected and its
 * saving hint shown.
 */
using UnityEngine;
using Common;
using Models;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using AppCore;
using AppCore.Common;

public class UIVIPRenewView : UIBaseView
{
    public const string VIEW_NAME = "UIVIPRenewView";
    public const string PAGE_RENEW = "togRenew";

    public GameObject m_ItemRoot;
    public Text m_labCountDown;
    public Text m_labDiscount;
    public Text m_labHint;
    /// <summary>
    /// Day limit for offering renewals: an offer appears only when the remaining VIP time is at
    /// most this many days.
    /// </summary>
    public int m_MinDay;

    #region callback

    /// <summary>
    /// Rewrites the countdown label every frame while the view is active.
    /// </summary>
    private void Update()
    {
        Player _player = PlayerManager.Instance.MyPlayer;
        m_labCountDown.text = _player.TimeBeforeVipExpiration.ToStringWithUnit();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        ShopManager.Instance.OnBuyGoods += OnBuyGoods;
        ShopManager.Instance.OnNotifyBuyMoneyGoods += OnNotifyBuyMoneyGoods;

        RefreshItems();
        OpenManager.ReportViewOpen(PlayerManager.MyUserId, VIEW_NAME);
    }

    /// <summary>
    /// Closes the view on success only, without showing any hint here.
    /// </summary>
    private void OnNotifyBuyMoneyGoods(ShopManager arg1, int errorCode, GoodsDefine define)
    {
        if (errorCode == 0)
        {
            Close();
        }
    }

    /// <summary>
    /// Hides the waiting indicator and shows the error-code hint for any result. On success it also
    /// opens the result view for the bought goods before closing.
    /// </summary>
    private void OnBuyGoods(ShopManager arg1, int errorCode, GoodsDefine define)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == 0)
        {
            HintUtility.ShowHint(Language.Buy + Language.Success);
            (UIViewManager.ShowView(UIShopResultView.VIEW_NAME) as UIShopResultView).Refresh(define);
            Close();
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
        ShopManager.Instance.OnNotifyBuyMoneyGoods -= OnNotifyBuyMoneyGoods;
    }

    #endregion callback

    #region method

    public void OnClickViewMore()
    {
        UIViewManager.ShowView(UIVIPView.VIEW_NAME);
        Close();
    }

    /// <summary>
    /// Returns the first row whose toggle is on, or null when no row is on or there are no rows.
    /// </summary>
    private UIVIPRenewItem GetCheckedItem()
    {
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            UIVIPRenewItem UI = m_ItemRoot.transform.GetChild(i).GetComponent<UIVIPRenewItem>();
            if (UI.m_Toggle.isOn)
                return UI;
        }
        return null;
    }

    public void OnClickBuy()
    {
        UIVIPRenewItem UI = GetCheckedItem();
        if (null != UI)
            UIGoodPreviewBase.Buy(UI.m_Define);
    }

    public void RefreshItems()
    {
        // Formats the Misc.json VipMonthlyDownGrowth value into the renew hint text.
        var diamondVipPriceActivyEndTime = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").VipMonthlyDownGrowth;
        m_labHint.text = string.Format(Language.VIPRenewHint, diamondVipPriceActivyEndTime.ToString()); ;

        // Each row leaves the toggle group before going back to the pool. The loop relies on Free
        // taking the child off the root; otherwise childCount would never drop.
        while (0 < m_ItemRoot.transform.childCount)
        {
            m_ItemRoot.transform.GetChild(0).GetComponent<UIVIPRenewItem>().m_Toggle.group = null;
            GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
        List<GoodsDefine> Customs = ListPool<GoodsDefine>.Instance.Rent();

        Player MyPlayer = PlayerManager.Instance.MyPlayer;
        // The family and ownership lookup runs once per definition. An offer is kept only if one
        // of its categories is the renew page, and the break stops at the first match, so each
        // offer is added at most once.
        Singleton<DefineManager>.Instance.ForeachDefines<GoodsDefine>(define =>
        {
            Family MyFamily = FamilyManager.Instance.MyFamily;
            bool IsOwner = false;
            if (null != MyFamily)
            {
                IsOwner = MyFamily.OwnerId == MyPlayer.UserId;
            }

            for (int i = 0; i < define.Categories.Length; i++)
            {
                if (define.Categories[i] == PAGE_RENEW)
                {
                    if (define.SubCategory == UIVIPRenewItem.SUB_PERSONAL)
                    {
                        // A personal offer needs remaining player VIP time of at most the day
                        // limit. For example, with a limit of 7, 6.5 days left qualifies and 8
                        // days does not.
                        if (MyPlayer.TimeBeforeVipExpiration.TotalDays <= m_MinDay)
                        {
                            Customs.Add(define);
                        }
                    }
                    else if (define.SubCategory == UIVIPRenewItem.SUB_FAMILY)
                    {
                        // A family offer needs a family owned by this player, with valid family
                        // VIP and at most the day limit remaining.
                        if (null != MyFamily && IsOwner)
                        {
                            if (MyFamily.IsValidVip)
                            {
                                if (MyFamily.TimeBeforeVipExpiration.TotalDays <= m_MinDay)
                                {
                                    Customs.Add(define);
                                }
                            }
                        }
                    }
                    break;
                }
            }

            return true;
        });

        // Sorts ascending by Order. List.Sort is not stable, so offers with equal Order may appear
        // in either sequence.
        Customs.Sort((x, y) =>
        {
            return x.Order.CompareTo(y.Order);
        });

        for (int i = 0; i < Customs.Count; i++)
        {
            GameObject go = GameObjectPool.Allocate(UIVIPRenewItem.RES_NAME);
            UIVIPRenewItem item = go.GetComponent<UIVIPRenewItem>();
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // Every row starts switched off before joining the group, so only the first row ends
            // up selected below.
            item.m_Toggle.isOn = false;
            item.m_Toggle.group = m_ItemRoot.GetComponent<ToggleGroup>();
            item.Refresh(Customs[i]);
        }

        // With no qualifying offers, no row is selected and the discount label keeps its previous
        // text.
        if (m_ItemRoot.transform.childCount > 0)
        {
            var UI = m_ItemRoot.transform.GetChild(0).GetComponent<UIVIPRenewItem>();
            UI.m_Toggle.isOn = true;
            m_labDiscount.text = UI.m_Define.PriceSaveHint;
        }

        // The rented list goes back to the pool once the rows are built; each row keeps its own
        // reference to its definition.
        ListPool<GoodsDefine>.Instance.Return(Customs);
    }

    #endregion method
}
