/*
 * Shows one pending family invitation and sends the player's accept or reject answer to
 * FamilyManager. Both answers use the invite stored by Refresh, so Refresh must run before either
 * button is pressed.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;

public class UIFamilyInviteItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Family/PFBFamilyInviteItem";
    public Text m_labFamilyName;
    public Text m_labOwnerName;
    public Image m_imgVip;
    private FamilyJoinInvite m_FJI;

    public void Refresh(FamilyJoinInvite FJI)
    {
        m_FJI = FJI;
        m_labFamilyName.text = FJI.FamilyName;
        m_labOwnerName.text = FJI.OwnerNickName;
        Misc.SetActive(m_imgVip.gameObject, FJI.IsValidVip);
    }

    public void OnClickAccept()
    {
        var result = Singleton<FamilyManager>.Instance.AcceptJoinInvite(m_FJI.FamilyId);
        // Any failure code is shown at once. On success the Waiting shown here is hidden by
        // UIFamilyInvitedView when the result event arrives.
        HintUtility.ShowHintAtErrorCode(result);
        if (result == (int)ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickReject()
    {
        var result = Singleton<FamilyManager>.Instance.RejectJoinInvite(m_FJI.FamilyId);
        HintUtility.ShowHintAtErrorCode(result);
        if (result == (int)ErrorCode.Success)
        {
            Waiting.Show();
        }
    }
}
