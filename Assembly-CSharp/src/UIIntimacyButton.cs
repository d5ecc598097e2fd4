/*
 * Shows a friend's intimacy icon from a sprite atlas and, when clicked, opens UIIntimacyView for
 * that friend; Refresh must run before OnClick so the friend is stored.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UIIntimacyButton : MonoBehaviour
{
    public SpriteAtlas m_SA;
    public Image m_imgIcon;
    public Button m_btn;
    Friend m_Friend = null;
    public void Refresh(Friend F)
    {
        m_Friend = F;
        var item = Singleton<IntimacyLevelManager>.Instance.GetItem(m_Friend.Intimacy);
        m_imgIcon.sprite = m_SA.GetSprite(item.Icon);
    }
    public void OnClick()
    {
        var v = UIViewManager.ShowView("UIIntimacyView") as UIIntimacyView;
        v.Refresh(m_Friend);
    }
}
