/*
 * Fills one shop page with pooled goods item prefabs and an optional preview panel. Refresh first
 * clears the page by returning the preview and every child of the goods root to GameObjectPool,
 * then rebuilds it. The "togPVE" category lists the player's pass stock goods: in-stock goods come
 * first by define order, then sold-out goods by sellout time, and a refresh button shows either
 * "free" or the configured diamond cost. Any other category lists the shop-visible GoodsDefines
 * that name that category, sorted by order. m_CurPage keeps the last category so the shop view can
 * rebuild the same page after an event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;
using Models;
using System;
using AppCore.Common;

public class UIGoodPageNormal : MonoBehaviour
{
    /// <summary>
    /// Holder of the preview panel; it is passed to each item's Refresh and shown only when the
    /// page asks for a preview.
    /// </summary>
    public GameObject m_PreivewParent;
    public GameObject m_GoodsRoot;
    public GameObject m_PVECoin;
    public Button m_BtnRefresh;
    public Text m_labRefresh;
    /// <summary>
    /// Category given to the last Refresh; the shop view reads it to rebuild the same page.
    /// </summary>
    public string m_CurPage = "";
    public void Clear()
    {
        // Only the first preview found under the holder is freed.
        UIGoodPreviewBase pre = m_PreivewParent.GetComponentInChildren<UIGoodPreviewBase>();
        if (pre != null)
            GameObjectPool.Free(pre.gameObject);
        // Child 0 is freed on each pass, so the loop ends only if freeing a child also removes it
        // from the root.
        while ( m_GoodsRoot.transform.childCount > 0 )
        {
            GameObjectPool.Free(m_GoodsRoot.transform.GetChild(0).gameObject);
        }
    }

    public void OnClickRefresh()
    {
        // The refresh runs only after the player confirms. A zero error code shows a wait
        // indicator, which the shop view's OnRefreshStockGoodses handler later hides.
        ConfirmDialogView.Confirm(Language.ConfirmRefreshShop, ok =>
        {
            if(ok)
            {
                int errorCode = ShopManager.Instance.RefreshStockGoodses(StockGoodsType.Pass);
                HintUtility.ShowHintAtErrorCode(errorCode);
                if (errorCode == 0)
                    Waiting.Show();
            }
        },true);
    }

    /// <summary>
    /// bNeedPreview shows the preview holder and, when any item exists, clicks the first item so
    /// the preview is filled.
    /// </summary>
    public void Refresh( string Category , bool bNeedPreview = false)
    {
        Misc.SetActive(m_PreivewParent, bNeedPreview);
        m_CurPage = Category;
        Misc.SetActive(m_PVECoin.gameObject, Category == "togPVE");
        // Clear runs before any allocation so old items are never mixed with the new list.
        Clear();
        if( Category=="togPVE" )
        {
            // Diamond cost of one pass stock refresh, read from the Misc.json config; it is used
            // only when no free refreshes remain.
            int everySellRefreshCost = ConfigManager.Instance.Get<Models.Misc>("Misc.json").RefreshStockGoodsesCosts[StockGoodsType.Pass];
            Misc.SetActive(m_BtnRefresh.transform.parent, true);
            // For example, with 0 free refreshes and a cost of 20, the label is ShopRefresh
            // formatted with "20" followed by the Diamond text.
            if (PlayerManager.Instance.MyPlayer.PassStockGoodsesFreeRefreshTimes > 0)
            {
                m_labRefresh.text = string.Format(Language.ShopRefresh, Language.Free);
            }
            else
            {
                m_labRefresh.text = string.Format(Language.ShopRefresh, everySellRefreshCost + Language.Diamond);
            }
            // Both rented lists go back to the pool at the end of this branch, after every item
            // has been filled from them.
            List<StockGoods> sell = ListPool<StockGoods>.Instance.Rent();
            List<StockGoods> outsell = ListPool<StockGoods>.Instance.Rent();
            
            foreach (var kv in PlayerManager.Instance.MyPlayer.PassStockGoodses)
            {
                if (kv.Value.Define.ShowInShop == false)
                    continue;
                // A quantity of zero or below counts as sold out.
                if (kv.Value.Quantity > 0)
                    sell.Add(kv.Value);
                else
                    outsell.Add(kv.Value);
            }           
            sell.Sort((x,y) => 
            {
                if( x.Define == null || y.Define == null )
                {
                    if( x.Define == null )
                        UnityEngine.Debug.Log("deifine is null:"+ x.DefineName);
                    if( y.Define == null )
                        UnityEngine.Debug.Log("deifine is null:" + y.DefineName);
                    return -1;
                }
                return x.Define.Order.CompareTo(y.Define.Order);
            });
            // Sold-out goods sort by SelloutTimestamp ascending, so the earliest sold out comes
            // first, and all of them follow every in-stock good.
            outsell.Sort((x, y) =>
            {
                return x.SelloutTimestamp.CompareTo(y.SelloutTimestamp);
            });
            for(int i=0 ; i<sell.Count ; i++)
            {
                UIGoodItem item = GameObjectPool.Allocate("Views/Shop/PFBGoodItem").GetComponent<UIGoodItem>();
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_GoodsRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.Refresh(sell[i], m_PreivewParent);
                // Here only the first in-stock item is clicked. The check at the end of Refresh
                // also clicks the first child whenever a preview is needed.
                if (i == 0 && bNeedPreview)
                    item.OnClick();
            }
            for (int i = 0; i < outsell.Count; i++)
            {
                UIGoodItem item = GameObjectPool.Allocate("Views/Shop/PFBGoodItem").GetComponent<UIGoodItem>();
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_GoodsRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.Refresh(outsell[i], m_PreivewParent);
            }
            ListPool<StockGoods>.Instance.Return(sell);
            ListPool<StockGoods>.Instance.Return(outsell);
        }
        else
        {
            Misc.SetActive(m_BtnRefresh.transform.parent, false);
            // Because of the break, a define is added once even if the category appears several
            // times in its Categories.
            List<GoodsDefine> List1 = ListPool<GoodsDefine>.Instance.Rent();
            DefineManager.Instance.ForeachDefines<GoodsDefine>(define =>
            {
                for (int i = 0; i < define.Categories.Length; i++)
                {
                    if (define.Categories[i] == Category && define.ShowInShop==true )
                    {
                        List1.Add(define);
                        break;
                    }
                }
                return true;
            });

            List1.Sort((x, y) =>
            {
                return x.Order.CompareTo(y.Order);
            });
            for (int i = 0; i < List1.Count; i++)
            {
                UIGoodItem item = GameObjectPool.Allocate("Views/Shop/PFBGoodItem").GetComponent<UIGoodItem>();
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_GoodsRoot.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.Refresh(List1[i], m_PreivewParent);
            }
            ListPool<GoodsDefine>.Instance.Return(List1);
        }

        // SetParent appends each item as the last sibling, so child 0 is the first item allocated.
        // On the pass page that is the first in-stock good, or the first sold-out good when none
        // are in stock.
        if (m_GoodsRoot.transform.childCount > 0 && bNeedPreview)
            m_GoodsRoot.transform.GetChild(0).GetComponent<UIGoodItem>().OnClick();
    }
}
