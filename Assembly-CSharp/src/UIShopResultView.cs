/*
 * Shows a bought good in a single goods item, with no preview holder attached.
 */
using UnityEngine;
using AppCore;
using Models;

public class UIShopResultView : UIBaseView
{
    public const string VIEW_NAME = "UIShopResultView";
    public UIGoodItem m_Item;
    public void Refresh(GoodsDefine Define)
    {
        m_Item.Refresh(Define, null);
    }
}
