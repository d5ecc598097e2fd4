/*
 * Shows one VIP privilege title with one of two frame sprites. The high frame is used only when
 * the player is a valid VIP with a positive expiry timestamp, belongs to a family, and owns that
 * family. In every other case the low frame is used.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using Common;

public class UIVIPFamilyPrivilege : MonoBehaviour
{
    public Image m_imgFrame;
    public Sprite m_sprFrameH;
    public Sprite m_sprFrameL;
    public Text m_labText;

    public void Refresh(VipPrivilege VP)
    {
        m_labText.text = VP.Title;

        Player myplayer = PlayerManager.Instance.MyPlayer;
        Models.Family myFamily = FamilyManager.Instance.MyFamily;
        // The low frame is set first so a reused item never keeps the high frame from an earlier
        // refresh.
        m_imgFrame.sprite = m_sprFrameL;
        if (myplayer.VipExpiredTimestamp > 0 &&
            myplayer.IsValidVip &&
            myFamily != null &&
            myFamily.OwnerId == myplayer.UserId)
        {
            m_imgFrame.sprite = m_sprFrameH;
        }
    }
}
