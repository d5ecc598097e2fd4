/*
 * One shop entry that fills its labels, currency icon, price colour and goods icon from either a
 * stock entry with a quantity or a bare goods definition, and joins the parent's ToggleGroup.
 * Clicking it returns any preview already under the stored preview parent to the pool. It then
 * either places a pooled preview of this item there or, when the definition has no preview prefab,
 * opens the goods info view, and finally selects its toggle. The block image marks the sold-out
 * state, and OnClick reads its active flag to decide whether buying is offered.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIGoodItem : MonoBehaviour
{
    public const string RES_NAME = "Views/Shop/PFBGoodItem";
    [SerializeField]
    Text m_labPrice;
    [SerializeField]
    Text m_labCount;
    [SerializeField]
    Text m_labName;
    [SerializeField]
    Image m_imgGoodsIcon;
    [SerializeField]
    CurrencyIcon m_CI;
    [SerializeField]
    Toggle m_tog;
    [SerializeField]
    Image m_imgBlock;
    [SerializeField]
    Color m_NormalPriceColor;
    [SerializeField]
    Color m_NotEnoughPriceColor;
    public GoodsDefine m_Define;
    /// <summary>
    /// Set by either Refresh overload and cleared by Clear; while it is null, OnClick returns at
    /// once.
    /// </summary>
    GameObject m_PreviewParent;

    public void Clear()
    {
        m_PreviewParent = null;
    }

    public void Refresh(StockGoods SG, GameObject PreviewParent)
    {
        // Quantity 0 shows the block overlay and hides the count badge; a positive quantity, such
        // as 3, hides the block and shows "3".
        Misc.SetActive(m_imgBlock.gameObject, SG.Quantity == 0);
        Misc.SetActive(m_labCount.transform.parent.gameObject, SG.Quantity > 0);
        m_labCount.text = SG.Quantity.ToString();
        m_PreviewParent = PreviewParent;
        m_Define = SG.Define;
        m_CI.SetType(m_Define.CurrencyType);
        m_labName.text = m_Define.DisplayName;
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.Price);

        // The price turns to the not-enough colour when the local player cannot afford it in the
        // item's currency.
        if (PlayerCurrencyHelper.CheckCurrencyEnough(PlayerManager.Instance.MyPlayer, m_Define.CurrencyType, m_Define.Price) == ErrorCode.Success)
        {
            m_labPrice.color = m_NormalPriceColor;
        }
        else
        {
            m_labPrice.color = m_NotEnoughPriceColor;
        }

        m_imgGoodsIcon.sprite = SpriteAtlasHelper.GetSprite(m_Define.SpriteAtlas, m_Define.Icon);

        // The group comes from the direct parent, so items under it share one selection; isOn is
        // reset so a refreshed item starts unselected.
        m_tog.group = transform.parent.GetComponent<ToggleGroup>();
        m_tog.isOn = false;
    }

    public void Refresh(GoodsDefine define, GameObject PreviewParent)
    {
        // Definition-only entries carry no stock, so block and count are hidden, which leaves
        // buying enabled in OnClick.
        Misc.SetActive(m_imgBlock.gameObject, false);
        Misc.SetActive(m_labCount.transform.parent.gameObject, false);

        m_PreviewParent = PreviewParent;
        m_Define = define;
        m_CI.SetType(m_Define.CurrencyType);
        m_labName.text = define.DisplayName;
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, define.Price);
        m_imgGoodsIcon.sprite = SpriteAtlasHelper.GetSprite(m_Define.SpriteAtlas, m_Define.Icon);

        m_tog.group = transform.parent.GetComponent<ToggleGroup>();
        m_tog.isOn = false;

        if (PlayerCurrencyHelper.CheckCurrencyEnough(PlayerManager.Instance.MyPlayer, m_Define.CurrencyType, m_Define.Price) == ErrorCode.Success)
        {
            m_labPrice.color = m_NormalPriceColor;
        }
        else
        {
            m_labPrice.color = m_NotEnoughPriceColor;
        }

        // Replaces the price text set above when the player owns this item permanently.
        if(IsForevery(define.ItemName))
        {
            this.m_labPrice.text = Language.OwnForevery;
        }
    }

    /// <summary>
    /// True only when the player's disguises hold an entry under this name whose IsTimeliness is
    /// false; a null or empty name or a null disguise map gives false.
    /// </summary>
    public static bool IsForevery(string DefineName)
    {
        if (string.IsNullOrEmpty(DefineName))
        {
            return false;
        }

        var player = PlayerManager.Instance.MyPlayer;
        if (player.Disguises == null)
        {
            return false;
        }

        Disguise disguise;
        return player.Disguises.TryGetValue(DefineName, out disguise) && disguise.IsTimeliness == false;
    }

    public void OnClick()
    {
        if (m_PreviewParent == null)
        {
            return;
        }

        // Only one preview is kept under the parent: the current one goes back to the pool before
        // a new one is placed.
        var preview = m_PreviewParent.GetComponentInChildren<UIGoodPreviewBase>();
        if (preview != null)
        {
            GameObjectPool.Free(preview.gameObject);
        }

        if (string.IsNullOrEmpty(m_Define.PreviewPrefab))
        {
            // Buying is offered in the info view only when the block overlay is hidden.
            UIGoodsInfoView.ShowView(m_Define, !m_imgBlock.gameObject.activeSelf);
        }
        else
        {
            preview = GameObjectPool.Allocate(m_Define.PreviewPrefab).GetComponent<UIGoodPreviewBase>();
            preview.gameObject.SetActive(true);
            preview.Refresh(m_Define);
            preview.transform.SetParent(m_PreviewParent.transform);
            // Scale and position are reset after reparenting so the preview sits at the parent's
            // origin at unit scale.
            preview.transform.localScale = Vector3.one;
            preview.transform.localPosition = Vector3.zero;

            var rect = preview.GetComponent<RectTransform>();
            // The edge calls zero the insets, and the anchors set after them stretch the preview
            // across the whole parent.
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, 0f);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, 0f);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0f, 0f);
            rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0f, 0f);
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;

            Misc.SetActive(preview.m_BtnBuy.gameObject, !m_imgBlock.gameObject.activeSelf);
        }

        // Selecting the toggle last marks this item as the current one in its group.
        m_tog.isOn = true;
    }
}
