/*
 * Shows the VIP goods for one page, personal or family, chosen by the page toggles, and buys the
 * selected row. Opening subscribes to purchase results and rebuilds the list for whichever page
 * toggle is on. Another view can pick the page through CustomAction, passing a toggle name. Each
 * rebuild frees the old pooled rows, collects goods whose categories include the page name, sorts
 * them by Order and selects the first.
 */
using UnityEngine;
using Common;
using Models;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using AppCore;
using AppCore.Common;

public class UIVIPShopView : UIBaseView
{
    public const string VIEW_NAME = "UIVIPShopView";
    /// <summary>
    /// Page names serve both as the names of the toggle objects under the type toggle root and as
    /// goods category values.
    /// </summary>
    public const string PAGE_VIP = "togVIP";
    public const string PAGE_FAMILY_VIP = "togFamilyVIP";

    public GameObject m_ItemRoot;
    public GameObject m_TypeToggleRoot;

    #region method

    public override void CustomAction(string Param)
    {
        base.CustomAction(Param);

        // Refresh is also called directly, so the list is rebuilt even when the toggle was already
        // on; setting isOn to its current value fires no change event.
        SetCurPage(Param);
        Refresh(Param);
    }

    /// <summary>
    /// Toggle change handler: only the toggle that turns on triggers a rebuild, so the toggle
    /// turning off in the same switch does nothing.
    /// </summary>
    public void OnChangePersonalValue(bool bValue)
    {
        if (bValue)
        {
            Refresh(PAGE_VIP);
        }
    }

    public void OnChangeFamilyValue(bool bValue)
    {
        if (bValue)
        {
            Refresh(PAGE_FAMILY_VIP);
        }
    }

    #endregion method

    #region callback

    /// <summary>
    /// Each row leaves the toggle group before being pooled. The loop depends on Free taking the
    /// child off the root.
    /// </summary>
    public void Clear()
    {
        while (0 < m_ItemRoot.transform.childCount)
        {
            m_ItemRoot.transform.GetChild(0).GetComponent<UIVIPShopItem>().m_Toggle.group = null;
            GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
    }

    private void SetCurPage(string PageName)
    {
        for (int i = 0; i < m_TypeToggleRoot.transform.childCount; i++)
        {
            Transform Root = m_TypeToggleRoot.transform.GetChild(i);
            // Matches by GameObject name; a name with no matching toggle leaves the toggles
            // unchanged.
            if (Root.gameObject.name == PageName)
            {
                Root.GetComponent<Toggle>().isOn = true;
                return;
            }
        }
    }

    /// <summary>
    /// Returns the name of the first toggle that is on, or an empty string when none is on.
    /// </summary>
    private string GetCurPage()
    {
        for (int i = 0; i < m_TypeToggleRoot.transform.childCount; i++)
        {
            if (m_TypeToggleRoot.transform.GetChild(i).GetComponent<Toggle>().isOn)
            {
                return m_TypeToggleRoot.transform.GetChild(i).gameObject.name;
            }
        }

        return "";
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        ShopManager.Instance.OnBuyGoods += OnBuyGoods;

        // Rebuilds for the page left on from the previous opening, or for the prefab's default
        // page.
        Refresh(GetCurPage());
    }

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

    #endregion callback

    /// <summary>
    /// Lists every goods definition whose categories contain Category, each at most once because of
    /// the break, ordered by Order. Unlike the renew view, it applies no player-specific filter.
    /// </summary>
    public void Refresh(string Category)
    {
        Clear();

        List<GoodsDefine> Customs = ListPool<GoodsDefine>.Instance.Rent();

        Player MyPlayer = PlayerManager.Instance.MyPlayer;
        Singleton<DefineManager>.Instance.ForeachDefines<GoodsDefine>(define =>
        {
            for (int i = 0; i < define.Categories.Length; i++)
            {
                if (define.Categories[i] == Category)
                {
                    Customs.Add(define);
                    break;
                }
            }
            return true;
        });

        Customs.Sort((x, y) =>
        {
            return x.Order.CompareTo(y.Order);
        });

        for (int i = 0; i < Customs.Count; i++)
        {
            GameObject go = GameObjectPool.Allocate(UIVIPShopItem.RES_NAME);
            UIVIPShopItem item = go.GetComponent<UIVIPShopItem>();
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.m_Toggle.isOn = false;
            item.m_Toggle.group = m_ItemRoot.GetComponent<ToggleGroup>();
            item.Refresh(Customs[i]);
        }

        if (m_ItemRoot.transform.childCount > 0)
        {
            var UI = m_ItemRoot.transform.GetChild(0).GetComponent<UIVIPShopItem>();
            // Selects the first row so a purchase has a target at once. With no goods, nothing is
            // selected and OnClickBuy does nothing.
            UI.m_Toggle.isOn = true;
        }

        ListPool<GoodsDefine>.Instance.Return(Customs);
    }

    /// <summary>
    /// Returns the first row whose toggle is on, or null when none is on.
    /// </summary>
    private UIVIPShopItem GetCheckedItem()
    {
        for (int i = 0; i < m_ItemRoot.transform.childCount; i++)
        {
            UIVIPShopItem UI = m_ItemRoot.transform.GetChild(i).GetComponent<UIVIPShopItem>();
            if (UI.m_Toggle.isOn)
                return UI;
        }
        return null;
    }

    public void OnClickBuy()
    {
        UIVIPShopItem UI = GetCheckedItem();
        if (null != UI)
            UIGoodPreviewBase.Buy(UI.m_Define);
    }
}
