/*
 * Shows one achievement as its display name and medal icon from the item's sprite atlas. Refresh
 * stores the record, and OnClick later hands that same record to the detail view, so Refresh must
 * run before a click.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;
using UnityEngine.U2D;

public class UIHonourItem : MonoBehaviour
{
    public UnityEngine.UI.Text m_labName;
    public Image m_imgIcon;
    public SpriteAtlas m_SA;

    AchievementRecord m_AR;

    public void OnClick()
    {
       // ShowView returns a base view, so the result is cast to reach Refresh.
       UIHonourItemInfoView view = UIViewManager.ShowView(UIHonourItemInfoView.VIEW_NAME) as UIHonourItemInfoView;
       view.Refresh(m_AR);
    }

    public void Refresh(AchievementRecord AR)
    {
        m_AR = AR;
        m_labName.text = AR.Define.DisplayName;
        m_imgIcon.sprite = m_SA.GetSprite(m_AR.Define.MedalIcon);
    }

    public static string RES_NAME = "Views/PlayerSpace/PFBHonourItem";
}
