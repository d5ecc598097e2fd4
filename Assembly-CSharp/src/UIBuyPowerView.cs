/*
 * Shows the price, amount and hint text for one goods definition, named by m_GoodsDefineName, and
 * buys it. Opening subscribes to ShopManager.OnBuyGoods and closing unsubscribes, so purchase
 * results reach the view only while it is open. OnClickOK sends the request and shows the waiting
 * indicator if the request is accepted. OnBuyGoods hides the indicator, reports the code and
 * closes the view on success.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBuyPowerView : UIBaseView
{
    public const string VIEW_NAME = "UIBuyPowerView";
    public CurrencyIcon m_CI;
    public Text m_labPrice;
    public Text m_labAmount;
    public Text m_labHint;

    [SerializeField]
    private string m_GoodsDefineName = "Power5";
    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        ShopManager.Instance.OnBuyGoods += OnBuyGoods;

        var define = DefineManager.Instance.GetDefine<GoodsDefine>(m_GoodsDefineName);

        if (null == define)
        {
            Debug.LogError("Define is null :" + m_GoodsDefineName);
            // A missing define leaves the labels unfilled, but the buy handler stays subscribed
            // until the view closes.
            return;
        }

        m_CI.SetType(define.CurrencyType);
        m_labPrice.text = define.Price.ToString();
        m_labAmount.text = define.Amount.ToString();
        m_labHint.text = string.Format(Language.BuyGoodHint, define.Price.ToString(), CurrencyIcon.GetText(define.CurrencyType), define.Amount.ToString());
    }

    private void OnBuyGoods(ShopManager arg1, int Code, GoodsDefine define)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == ErrorCode.Success)
        {
            HintUtility.ShowHint(Language.BuyPowerSucess);
            Close();
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        ShopManager.Instance.OnBuyGoods -= OnBuyGoods;
    }

    public void OnClickOK()
    {
        // A success code here starts the wait; the purchase outcome arrives later in OnBuyGoods,
        // which hides the indicator.
        var Code = ShopManager.Instance.BuyGoods(m_GoodsDefineName);
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == ErrorCode.Success)
        {
            Waiting.Show();
        }
    }
}
