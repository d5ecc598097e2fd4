/*
 * Shows one contest award row with its title and award name. The icon is shown only for the first
 * three rows, indices 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContestAwardItem : MonoBehaviour
{
    public Image m_imgIcon;
    public Text m_labTitle;
    public Text m_labAward;

    public void Refresh(Models.ContestAwardScheme CAS,int Index)
    {
        Misc.SetActive(m_imgIcon.gameObject, (Index == 0 || Index == 1 || Index == 2));
        m_labAward.text = CAS.AwardDefine.DisplayName;
        m_labTitle.text= CAS.Title;
    }

}
