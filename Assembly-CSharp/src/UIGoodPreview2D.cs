/*
 * Shows a goods define as a 2D preview. The base class fills the name, description and price, then
 * the big image shows the define's BigImage sprite, falling back to its Icon when BigImage is null
 * or empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

public class UIGoodPreview2D : UIGoodPreviewBase
{
    public Image m_imgBig;

    public override string GetResName()
    {
        return "Views/Shop/PFBGoodPreview2D";
    }

    public override void Refresh(GoodsDefine Define)
    {
        base.Refresh(Define);
        if (string.IsNullOrEmpty(m_Define.BigImage))
        {
            m_imgBig.sprite = SpriteAtlasHelper.GetSprite(m_Define.SpriteAtlas, m_Define.Icon);
            return;
        }
        m_imgBig.sprite = SpriteAtlasHelper.GetSprite(m_Define.SpriteAtlas, m_Define.BigImage);
    }
}
