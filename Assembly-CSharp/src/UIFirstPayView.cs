/*
 * Builds the list of first-purchase offers and handles buying the selected one. Opening the view
 * subscribes to the two ShopManager purchase events, and closing removes both. It also rebuilds
 * the rows and reports that the view was opened. RefreshItems recycles the old rows and collects
 * every GoodsDefine tagged with the first-pay category. It sorts them by Order and spawns one
 * UIFirstPayItem per define under a shared ToggleGroup, then preselects the row for the player's
 * current day. OnClickBuy buys whichever row's toggle is on, and a successful purchase reported by
 * either event closes the view.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIFirstPayView : UIBaseView
{
    public const string VIEW_NAME = "UIVIPFirstPayView";
    public const string PAGE_FIRST_PAY = "togFirstPay";

    public GameObject m_ItemRoot;

    /// <summary>
    /// Only closes on success, with no hint or waiting overlay, unlike OnBuyGoods.
    /// </summary>
    private void OnNotifyBuyMoneyGoods(ShopManager arg1, int errorCode, GoodsDefine define)
    {
        if (errorCode == 0)
        {
            Close();
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        ShopManager.Instance.OnBuyGoods += OnBuyGoods;
        ShopManager.Instance.OnNotifyBuyMoneyGoods += OnNotifyBuyMoneyGoods;
        RefreshItems();

        OpenManager.ReportViewOpen(PlayerManager.MyUserId, UIFirstPayView.VIEW_NAME);
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
        ShopManager.Instance.OnNotifyBuyMoneyGoods -= OnNotifyBuyMoneyGoods;
    }

    private void OnBuyGoods(ShopManager arg1, int errorCode, GoodsDefine define)
    {
        Waiting.Hide();
        // Called for every code, including success, so the error-code hint logic decides what to
        // show.
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == 0)
        {
            HintUtility.ShowHint(Language.Buy + Language.Success);
            (UIViewManager.ShowView("UIShopResultView") as UIShopResultView).Refresh(define);
            Close();
        }
    }

    public void OnClickBuy()
    {
        var ci = GetCheckedItem();
        if (ci != null)
        {
            UIGoodPreviewBase.Buy(ci.m_Define);
        }
    }

    /// <summary>
    /// Returns the first row whose toggle is on, or null when none is on, in which case OnClickBuy
    /// does nothing.
    /// </summary>
    private UIFirstPayItem GetCheckedItem()
    {
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            var item = m_ItemRoot.transform.GetChild(i).GetComponent<UIFirstPayItem>();
            if (item.m_Toggle.isOn)
            {
                return item;
            }
        }
        return null;
    }
    public void RefreshItems()
    {
        #region[清除旧的View]
        // The loop relies on Free moving the first child out of m_ItemRoot; otherwise childCount
        // never drops.
        while (m_ItemRoot.transform.childCount > 0)
        {
            var uiItem = m_ItemRoot.transform.GetChild(0).GetComponent<UIFirstPayItem>();
            // Detaches the pooled row from the group so it is not still counted there when reused.
            uiItem.m_Toggle.group = null;
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
        #endregion

        // The pooled list is returned at the end of the method, so nothing may keep a reference to
        // it.
        var list = ListPool<GoodsDefine>.Instance.Rent();
        var myPlayer = PlayerManager.Instance.MyPlayer;
        Singleton<DefineManager>.Instance.ForeachDefines<GoodsDefine>((define) =>
        {
            for (var i = 0; i < define.Categories.Length; i++)
            {
                if (define.Categories[i] == PAGE_FIRST_PAY)
                {
                    list.Add(define);
                    break;
                }
            }
            // Returns true for every define so that every one is checked.
            return true;
        });

        // Children are added in this order, which is what lets the day number below index a child
        // directly.
        list.Sort((x, y)=>{
            return x.Order.CompareTo(y.Order);
        });

        for (int i = 0; i < list.Count; i++)
        {
            var item = AppCore.Common.GameObjectPool.Allocate(UIFirstPayItem.RES_NAME).GetComponent<UIFirstPayItem>();
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // Every row starts off, so the only row left on is the one selected below.
            item.m_Toggle.isOn = false;
            item.m_Toggle.group = m_ItemRoot.GetComponent<ToggleGroup>();
            item.Refresh(list[i]);
        }

        int finishGuideForDay = PlayerManager.Instance.MyPlayer.FinishGuideForDay;
        // 手动开启当前礼包
        if (finishGuideForDay > 0 && finishGuideForDay <= m_ItemRoot.transform.childCount)
        {
            var t = m_ItemRoot.transform.GetChild(finishGuideForDay - 1).GetComponent<UIFirstPayItem>();
            t.m_Toggle.isOn = true;
        }
        
        ListPool<GoodsDefine>.Instance.Return(list);
    }
}
