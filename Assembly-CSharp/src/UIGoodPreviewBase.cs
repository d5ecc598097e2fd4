/*
 * Shows one goods define in a preview panel and carries out purchases. Refresh fills the name,
 * description and price, colours the price by whether the player can afford it, and disables
 * buying for goods owned forever. Buy resolves a define. For real-money goods bought by a minor
 * while anti-addiction is enabled, it checks age-based per-purchase and monthly limits and shows a
 * notice instead of buying when a limit is exceeded. BuyDefine sends real-money goods to the
 * platform pay order and other goods to ShopManager, optionally after a confirmation dialog.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Models;
using AppCore.Controllers;

public class UIGoodPreviewBase : MonoBehaviour
{
    public Text m_labName;
    public Text m_labDesc;
    public CurrencyIcon m_CI;
    public Text m_labPrice;
    /// <summary>
    /// Define shown by the last successful Refresh; the buy button handlers purchase it.
    /// </summary>
    public GoodsDefine m_Define;
    public Color m_NormalPriceColor;
    public Color m_NotEnoughPriceColor;
    public Button m_BtnBuy;
    /// <summary>
    /// With bConfirmDialog the purchase is deferred into the dialog callback and the method
    /// returns; otherwise it runs at once. Both paths show the hint for the returned code and show
    /// a wait indicator only for code 0.
    /// </summary>
    private static void BuyDefine(GoodsDefine Define, bool bConfirmDialog)
    {
        if (bConfirmDialog)
        {
            string Price = CurrencyIcon.GetPrice(Define.CurrencyType, Define.Price);
            ConfirmDialogView.Confirm(
                string.Format(Language.BuyGoodHint, Price, CurrencyIcon.GetText(Define.CurrencyType), Define.DisplayName)
                , ok =>
                {
                    if (ok)
                    {
                        int errorCode = 0;
                        if (Define.CurrencyType == CurrencyType.Money)
                        {
                            errorCode = PlatformManager.Instance.CurrentPlatform.AddPayOrder(Define.Name);
                        }
                        else
                        {
                            errorCode = ShopManager.Instance.BuyGoods(Define.Name);
                        }

                        HintUtility.ShowHintAtErrorCode(errorCode);
                        if (errorCode == 0)
                            Waiting.Show();
                    }
                }, true);
            return;
        }
        int id = 0;
        if (Define.CurrencyType == CurrencyType.Money)
        {
            id = PlatformManager.Instance.CurrentPlatform.AddPayOrder(Define.Name);
        }
        else
        {
            id = ShopManager.Instance.BuyGoods(Define.Name);
        }
        HintUtility.ShowHintAtErrorCode(id);
        if (id == 0)
            Waiting.Show();
    }
    /// <summary>
    /// An unknown name does nothing and shows no hint.
    /// </summary>
    public static void Buy(string GoodsDefineName, bool bConfirmDialog = false)
    {
        GoodsDefine Define = DefineManager.Instance.GetDefine<GoodsDefine>(GoodsDefineName);
        if(Define!=null)
        {
            Buy(Define, bConfirmDialog);
        }
    }

    /// <summary>
    /// 每日购买人民币礼包不能超过100,每月购买金额不能超过400<=16周岁
    /// 每日购买人民币礼包不能超过50,每月购买金额不能超过200<=8周岁以上至未满16周岁（含16周岁）
    /// 8岁以下不允许购买人民币礼包
    /// <summary>
    public static void Buy(GoodsDefine Define, bool bConfirmDialog = false)
    {
        // Only Money-currency goods face the age checks; any other currency goes straight to
        // BuyDefine.
        if (Define.CurrencyType == CurrencyType.Money)
        {
            
            if(LiveController.Instance.ClientConfig.EnabledAntiAddiction == true)//开启防沉迷
            {
                if( !AuthController.Instance.IsAdult )//未成年
                {
                    Player player = PlayerManager.Instance.MyPlayer;
                    string content = string.Empty;
                    bool ok = true;
                    // Each age falls in exactly one bucket: 16 and above, 8 to 15, or below 8.
                    int age = AuthController.Instance.Age;
                    if (age >= 16)
                    {
                        int oneDrChg = 100;
                        int oneMhChg = 400;
                        // The remaining monthly allowance is floored at zero. For example,
                        // MonthlyAccCharge 350 leaves 50, so a price of 60 gets the monthly notice
                        // while a price of 50 passes.
                        int lessMhChg = Math.Max(oneMhChg - player.MonthlyAccCharge, 0);
                        // The per-purchase check runs first, so a price over 100 always gets the
                        // per-purchase notice even when the monthly limit is also exceeded.
                        if (Define.Price > oneDrChg)
                        {
                            ok = false;
                            content = string.Format(Language.AntiAddictionChargeAgeGreaterThan16, oneDrChg, lessMhChg);//已经超出每日限额，是否继续购买。
                        }
                        else if (Define.Price > lessMhChg)
                        {
                            ok = false;
                            content = string.Format(Language.AntiAddictionAccChargeAgeGreaterThan16, oneMhChg, lessMhChg);//本月剩余额度为￥*，是否继续购买
                        }
                    }
                    else if (age < 16 && age >= 8)
                    {
                        // The same rules apply here with a limit of 50 per purchase and 200 per
                        // month. For example, MonthlyAccCharge 180 leaves 20, so a price of 30
                        // gets the monthly notice.
                        int oneDrChg = 50;
                        int oneMhChg = 200;
                        int lessMhChg = Math.Max(oneMhChg - player.MonthlyAccCharge, 0);
                        if (Define.Price > 50)
                        {
                            ok = false;
                            content = string.Format(Language.AntiAddictionChargeAgeBetween8And16, oneDrChg, lessMhChg);//已经超出每日限额，是否继续购买。
                        }
                        else if (Define.Price > lessMhChg)
                        {
                            ok = false;
                            content = string.Format(Language.AntiAddictionAccChargeAgeBetween8And16, oneMhChg, lessMhChg);//本月剩余额度为￥*，是否继续购买
                        }
                    }
                    else if (age < 8)
                    {
                        ok = false;
                        content = Language.AntiAddictionChargeAgeLessThan8;
                    }
                    if (ok == true)
                        BuyDefine(Define, bConfirmDialog);
                    else
                    {
                        // The notice's callback ignores the answer, so a refused purchase is never
                        // sent.
                        ConfirmDialogView.Confirm(content, (bool isok) => { }, false);
                    }
                }
                else
                {
                    BuyDefine(Define, bConfirmDialog);
                }
            }
            else
            {
                BuyDefine(Define, bConfirmDialog);
            }        
        }
        else
        {
            BuyDefine(Define, bConfirmDialog);
        }
    }
    /// <summary>
    /// Plain buy button: buys m_Define with no confirmation.
    /// </summary>
    public void OnClickBuy()
    {
        Buy(m_Define);
    }
    public void OnClickBuyDialog()
    {
        Buy(m_Define,true);
    }
    /// <summary>
    /// Resolves the name, then calls the GoodsDefine overload, which derived previews override. An
    /// unknown name logs an error and keeps the previous display.
    /// </summary>
    public virtual void Refresh(string DefineName)
    {
        GoodsDefine define = DefineManager.Instance.GetDefine<GoodsDefine>(DefineName);
        if(define==null)
        {
            UnityEngine.Debug.LogError(" Define is Null !--" + DefineName);
            return;
        }
        Refresh(define);
    }
    /// <summary>
    /// A null define logs an error and returns, leaving m_Define and the labels as they were.
    /// </summary>
    public virtual void Refresh(GoodsDefine Define)
    {
        if (Define == null)
        {
            UnityEngine.Debug.LogError(" UIGoodPreviewBase Refresh Define is Null!");
            return;
        }
        m_Define = Define;
        m_labDesc.text = m_Define.Description;
        m_labName.text = m_Define.DisplayName;
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.Price);
        // A zero result from CheckCurrencyEnough means the player has enough currency; any other
        // code selects the not-enough colour.
        if (PlayerCurrencyHelper.CheckCurrencyEnough(PlayerManager.Instance.MyPlayer, m_Define.CurrencyType, m_Define.Price) == 0)
        {
            m_labPrice.color = m_NormalPriceColor;
        }
        else
        {
            m_labPrice.color = m_NotEnoughPriceColor;
        }
        m_CI.SetType(m_Define.CurrencyType);
        // The button is re-enabled on every refresh, so a panel last used for an owned good is not
        // left disabled. Goods owned forever then replace the price text and disable buying.
        m_BtnBuy.interactable = true;
        if( UIGoodItem.IsForevery(m_Define.ItemName) )
        {
            m_labPrice.text = Language.OwnForevery;
            m_BtnBuy.interactable = false;
        }
    }

    /// <summary>
    /// Prefab path of the preview; the base returns an empty string and UIGoodPreview2D returns its
    /// own path.
    /// </summary>
    public virtual string GetResName()
    {
        return "";
    }
}
