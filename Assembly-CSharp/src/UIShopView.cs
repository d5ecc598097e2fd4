/*
 * Runs the shop window. Each tab toggle rebuilds the shared page component for its category, with
 * a preview only for the element and fashion tabs. Open parameters and custom actions select a tab
 * by its toggle name. While open, the view listens to ShopManager's buy and stock-refresh events:
 * it subscribes at open start, unsubscribes at close complete, and after a successful event
 * rebuilds the current page. Static helpers classify goods through the DisguiseDefine that shares
 * the good's item name.
 */
using UnityEngine;
using AppCore;
using UnityEngine.UI;
using Models;
using Common;
using System;

public class UIShopView : UIBaseView
{
    public const string VIEW_NAME = "UIShopView";
    /// <summary>
    /// These are tab names passed to UITabPage.ActivePage and used as categories by the page's
    /// Refresh; "togPVE" selects the pass stock branch there.
    /// </summary>
    public const string PAGE_RECOMMEND = "togRecommend";
    public const string PAGE_ELEMENT = "togLineCellFace";
    public const string PAGE_FASHION = "togFashion";
    public const string PAGE_AVATAR = "togAvatar";
    public const string PAGE_ROLE = "togRole";
    public const string PAGE_TOOL = "togTool";
    public const string PAGE_PVE = "togPVE";
    public const string PAGE_DIAMOND = "togDiamond";
    /// <summary>
    /// Returns null when the item name has no DisguiseDefine or that disguise has no role.
    /// </summary>
    public static GoodsDefine GetRoleByFashion(GoodsDefine Fashion)
    {
        //查找本时装归属的角色
        DisguiseDefine disguise = DefineManager.Instance.GetDefine<DisguiseDefine>(Fashion.ItemName);
        if (disguise != null)
            if (disguise.RoleDefine != null)
                return disguise.RoleDefine.GoodsDefine;
        return null;
    }

    /// <summary>
    /// A good with no matching DisguiseDefine counts as neither fashion nor role.
    /// </summary>
    public static bool IsFashion(GoodsDefine GD)
    {
        DisguiseDefine Define = DefineManager.Instance.GetDefine<DisguiseDefine>(GD.ItemName);
        if (Define != null)
        {
            if( Define.Type == DisguiseType.Fashion)
                return true;
        }
        return false;
    }
    public static bool IsRole(GoodsDefine GD)
    {
        DisguiseDefine Define = DefineManager.Instance.GetDefine<DisguiseDefine>(GD.ItemName);
        if (Define != null)
        {
            if (Define.Type == DisguiseType.Role)
                return true;
        }
        return false;
    }

    public UIGoodPageNormal m_PageNormal;
    public UITabPage m_TabPage;
    public override void CustomAction(string Param)
    {
        base.CustomAction(Param);
        m_TabPage.ActivePage(Param);
    }
    protected override void DoParseOpenParams(string paramsStr)
    {
        m_TabPage.ActivePage(paramsStr);
    }
    public void OnVIPChange(bool bValue)
    {

    }

    /// <summary>
    /// Toggles report both on and off; only the on event rebuilds, so switching tabs rebuilds once,
    /// for the new tab.
    /// </summary>
    public void OnRecommendChange(bool bValue)
    {
        if(bValue==true)
            m_PageNormal.Refresh(PAGE_RECOMMEND,false);
    }

    public void OnElementChange(bool bValue)
    {
        if (bValue == true)
            m_PageNormal.Refresh(PAGE_ELEMENT,true);
    }

    public void OnFashionChange(bool bValue)
    {
        if (bValue == true)
            m_PageNormal.Refresh(PAGE_FASHION,true);
    }

    public void OnFamilyVIPChange(bool bValue)
    {

    }

    public void OnToolChange(bool bValue)
    {
        if (bValue == true)
            m_PageNormal.Refresh(PAGE_TOOL,false);

    }

    public void OnPVEChange(bool bValue)
    {
        if (bValue == true)
            m_PageNormal.Refresh(PAGE_PVE,false);

    }

    public void OnDiamondChange(bool bValue)
    {
        if (bValue == true)
            m_PageNormal.Refresh(PAGE_DIAMOND,false);

    }

    protected override void DoInit()
    {
        base.DoInit();
        
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        ShopManager.Instance.OnBuyGoods += OnBuyGoods;
        ShopManager.Instance.OnRefreshStockGoodses += OnRefreshStockGoodses;
    }

    /// <summary>
    /// The page is cleared so pooled items are freed before the view finishes closing. The handlers
    /// removed here match those added in DoOpenStart, so a closed view is not rebuilt by shop
    /// events.
    /// </summary>
    protected override void DoCloseComplete()
    {
        m_PageNormal.Clear();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
        ShopManager.Instance.OnRefreshStockGoodses -= OnRefreshStockGoodses;
        base.DoCloseComplete();
    }

    void OnRefreshStockGoodses(ShopManager SM, int Code, StockGoodsType Type)
    {
        // Hides the wait shown after a refresh request; on success the page that was showing is
        // rebuilt without a preview.
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if( Code ==0 )
        {
            m_PageNormal.Refresh(m_PageNormal.m_CurPage,false);
        }
    }
    /// <summary>
    /// Hides the wait of the purchase; errors leave the page unchanged.
    /// </summary>
    void OnBuyGoods(ShopManager shopManager, int errorCode, GoodsDefine define)
    {
        Waiting.Hide();
        if (errorCode == 0)
        {
            bool bNeedPreview = false;
            // Only the element and fashion pages rebuild with a preview, matching how their tabs
            // open.
            if (this.m_PageNormal.m_CurPage == PAGE_ELEMENT || this.m_PageNormal.m_CurPage == PAGE_FASHION)
            {
                bNeedPreview = true;
            }
            this.m_PageNormal.Refresh(this.m_PageNormal.m_CurPage, bNeedPreview);
        }
    }
}
