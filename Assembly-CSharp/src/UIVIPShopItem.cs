/*
 * Fills one VIP shop row from a goods definition. It shows a badge when a sub-category is set, an
 * extra-award panel for the first extra award, and the name, description and price in the goods'
 * currency. The shop view uses the row's toggle and stored definition to find and buy the selected
 * offer.
 */
using UnityEngine;
using Common;
using Models;
using UnityEngine.UI;

public class UIVIPShopItem : MonoBehaviour
{
    public Toggle m_Toggle;

    public Image m_imgRecommend;
    public Text m_labRecommend;
    public GameObject m_pnlExtraAward;
    public Image m_imgExtraIcon;
    public Text m_labExtraCount;

    public Text m_labTile;
    public Text m_labDescript;
    public Text m_labPrice;
    public CurrencyIcon m_CI;

    public GoodsDefine m_Define;

    /// <summary>
    /// These are badge keys; any non-empty sub-category shows a badge, not only these two.
    /// </summary>
    public const string SUB_CATEGORY_RECOMMEND = "Recommend";
    public const string SUB_CATEGORY_DISCOUNT = "BestDeal";
    public const string RES_NAME = "Views/VIP/PFBVIPShopItem";

    public void Refresh(GoodsDefine Define)
    {
        m_Define = Define;

        // The badge text is looked up in Language using the sub-category as the key.
        bool HasRecommend = !string.IsNullOrEmpty(m_Define.SubCategory);
        m_imgRecommend.gameObject.SetActive(HasRecommend);
        if (HasRecommend)
        {
            m_labRecommend.text = Language.GetText(m_Define.SubCategory);
        }

        // Only the first extra award is shown, even when several are listed.
        bool HasExtraAwards = m_Define.ExtraAwards.Length != 0;
        m_pnlExtraAward.gameObject.SetActive(HasExtraAwards);
        if (HasExtraAwards)
        {
            var awardDefine = Singleton<DefineManager>.Instance.GetDefine<AwardDefine>(m_Define.ExtraAwards[0]);
            if (null != awardDefine)
            {
                m_imgExtraIcon.sprite = SpriteAtlasHelper.GetSprite(awardDefine.SpriteAtlas, awardDefine.Icon);
                m_labExtraCount.text = awardDefine.Amount.ToString();
            }
            else
            {
                // An unknown award id is logged, and the panel stays visible with its previous
                // icon and count.
                Debug.LogError("Define is null ! " + m_Define.ExtraAwards[0]);
            }
        }

        m_labTile.text = m_Define.DisplayName;
        m_labDescript.text = m_Define.Description;
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.Price);
        m_CI.SetType(m_Define.CurrencyType);
    }
}
