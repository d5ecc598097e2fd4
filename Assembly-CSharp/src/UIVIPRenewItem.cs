/*
 * Holds one renewal offer row. Refresh stores the goods definition and shows its name, current
 * price and original price, all in the goods' currency. The renew view reads this row's toggle and
 * stored definition to decide which offer to buy.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPRenewItem : MonoBehaviour
{
    public const string RES_NAME = "Views/VIP/PFBVIPRenewItem";

    /// <summary>
    /// These are the sub-category values the renew view matches to decide whether an offer is for
    /// the player or for the family.
    /// </summary>
    public const string SUB_PERSONAL = "Personal";
    public const string SUB_FAMILY = "Family";

    public Toggle m_Toggle;

    public Text m_labTitle;

    public Text m_labPrice;
    public Text m_labSrcPrice;

    public CurrencyIcon m_CI;
    public CurrencyIcon m_SrcCI;

    public GoodsDefine m_Define;

    public void Refresh(GoodsDefine Define)
    {
        m_Define = Define;

        m_labTitle.text = m_Define.DisplayName;
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.Price);
        m_labSrcPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.OriginalPrice);

        m_CI.SetType(m_Define.CurrencyType);
        m_SrcCI.SetType(m_Define.CurrencyType);
    }
}
