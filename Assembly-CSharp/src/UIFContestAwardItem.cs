/*
 * Fills one contest award row with the scheme's title and award name; the icon shows only when
 * Index is 1, 2 or 3.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIFContestAwardItem : MonoBehaviour
{
    public Image m_imgIcon;
    public Text m_labTitle;
    public Text m_labAward;

    public int Index;

    public void Refresh(Models.ContestAwardScheme CAS)
    {
        Misc.SetActive(m_imgIcon.gameObject, Index == 1 || Index == 2 || Index == 3);
        m_labAward.text = CAS.AwardDefine.DisplayName;
        m_labTitle.text = CAS.Title;
    }
}
