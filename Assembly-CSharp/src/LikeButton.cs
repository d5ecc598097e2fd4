/*
 * A like button on a player entry. Refresh sets the target user and shows the count. OnClick
 * either opens the local player's own view or sends a like and updates the button, count and icon
 * in place.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using AppCore.Controllers;
using Common;
public class LikeButton : MonoBehaviour
{

    public Button m_BtnLike;
    public Image m_imgIcon;
    public Text m_labCount;
    int m_UserId = 0;
    int m_Count = 0;
    /// <summary>
    /// Indexed 0 for already liked, 1 for likeable and 2 for the local player's own entry, so three
    /// sprites are needed whenever m_imgIcon is set.
    /// </summary>
    public Sprite[] m_spsIcon;
    public void Refresh(int UserId,int Count) {
        m_UserId = UserId;
        m_Count = Count;
        if (m_labCount != null) {
            m_labCount.text = m_Count.ToString();
        }
        // For the local player, the passed Count is replaced by the player's own LikeCount, and
        // the button stays clickable so it opens the view instead of liking.
        if (UserId == PlayerManager.MyUserId)
        {
            m_BtnLike.interactable = true;
            m_Count = Singleton<PlayerManager>.Instance.MyPlayer.LikeCount;
            if (m_labCount != null)
            {
                m_labCount.text = m_Count.ToString();
            }
            if (m_imgIcon != null) {
                m_imgIcon.sprite = m_spsIcon[2];
            }
        }
        else {
            // Another player can be liked only while HasLiked is false; after that the button is
            // disabled.
            m_BtnLike.interactable = !Singleton<PlayerManager>.Instance.MyPlayer.HasLiked(UserId);
            if (m_imgIcon != null) {
                if (m_BtnLike.interactable)
                {
                    m_imgIcon.sprite = m_spsIcon[1];
                }
                else {
                    m_imgIcon.sprite = m_spsIcon[0];
                }
            }
        }
    }
    public void OnClick() {
        if (m_UserId == PlayerManager.MyUserId)
        {
            UIViewManager.ShowView(UILikeHeadFrameView.VIEW_NAME);
            return;
        }
            int errorCode = Singleton<PlayerController>.Instance.Like(m_UserId);
        HintUtility.ShowHintAtErrorCode(errorCode);
        // Zero means success, and the count is bumped locally rather than reloaded, so 4 becomes
        // 5.
        if (errorCode == 0)
        {
            m_BtnLike.interactable = false;
            m_Count++;
            if (m_labCount != null)
            {
                m_labCount.text = m_Count.ToString();
            }
            Waiting.Show();
        }
        // This also runs when the like fails, so the icon matches the button state either way.
        if (m_imgIcon != null)
        {
            if (m_BtnLike.interactable)
            {
                m_imgIcon.sprite = m_spsIcon[1];
            }
            else
            {
                m_imgIcon.sprite = m_spsIcon[0];
            }
        }
    }
}
