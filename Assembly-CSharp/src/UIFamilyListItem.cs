/*
 * Shows one family search result as a row and sends a join request for it through
 * FamilyManager.JoinFamily, using the FamilyId of the result stored by Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

using Models;
using Common;
using AppCore;

public class UIFamilyListItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Family/PFBFamilyListItem";

    public Text m_labFamilyName;
    public Text m_labNickName;
    public Text m_labCount;
    public Text m_labActive;
    public Image m_imgVip;

    private FamilySearchResult m_FSR;
    public void Refresh(FamilySearchResult FSR)
    {
        m_FSR = FSR;
        m_labFamilyName.text = m_FSR.Name;
        m_labNickName.text = m_FSR.OwnerNickName;
        // Shows members over capacity, so MemberCount 3 and MaxMemberCount 20 give "3/20".
        m_labCount.text = string.Format("{0}/{1}", m_FSR.MemberCount.ToString(), m_FSR.MaxMemberCount.ToString());
        m_labActive.text = m_FSR.Vitality.ToString();
        Misc.SetActive(m_imgVip.gameObject, FSR.IsValidVip);
    }

    public void OnClickJoin()
    {
        int result = Singleton<FamilyManager>.Instance.JoinFamily(m_FSR.FamilyId);
        HintUtility.ShowHintAtErrorCode(result);
        if (result == (int)ErrorCode.Success)
        {
            // UIFamilyListPage.OnJoinFamily hides this again when the join result arrives.
            Waiting.Show();
        }
    }
}
