/*
 * Detail popup for one achievement: Refresh fills the medal icon from this view's sprite atlas,
 * plus the record's name and how-to-obtain text.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;
using UnityEngine.U2D;

public class UIHonourItemInfoView : UIBaseView
{
    public const string VIEW_NAME = "UIHonourItemInfoView";
    public Image m_imgIcon;
    public Text m_labDesc;
    public Text m_labName;
    public SpriteAtlas m_SA;

    public void Refresh(AchievementRecord AR)
    {
        m_imgIcon.sprite = m_SA.GetSprite(AR.Define.MedalIcon);
        m_labDesc.text = AR.Define.ObtainingDescription;
        m_labName.text = AR.Define.DisplayName;
    }
}
