/*
 * Opens the goods info view through UIViewManager, fills its 2D preview from a define name or a
 * define, and shows the preview's buy button only when CanBuy is true. With the name overload, an
 * unknown name leaves the preview unchanged but still sets the button.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

public class UIGoodsInfoView : UIBaseView
{
    public static string VIEW_NAME = "UIGoodsInfoView";
    public UIGoodPreview2D m_GP;
    public static void ShowView(string DefineName, bool CanBuy=true)
    {
        UIGoodsInfoView view = UIViewManager.ShowView(VIEW_NAME) as UIGoodsInfoView;
        view.m_GP.Refresh(DefineName);
        Misc.SetActive(view.m_GP.m_BtnBuy.gameObject, CanBuy);
    }
    public static void ShowView(GoodsDefine Define, bool CanBuy=true)
    {
        UIGoodsInfoView view = UIViewManager.ShowView(VIEW_NAME) as UIGoodsInfoView;
        view.m_GP.Refresh(Define);
        Misc.SetActive(view.m_GP.m_BtnBuy.gameObject, CanBuy);
    }
}
