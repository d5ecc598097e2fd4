/*
 * Fills a last-stand slot from a match member, or shows it empty when the member is null.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMatchingLastStandMember : MonoBehaviour
{
    public Text m_labNickName;
    public HeadIcon m_HeadIcon;

    public GameObject m_emptyEffect;
    public GameObject m_joinEffect;
    public FightMatchMember _Member;
    public void Refresh(FightMatchMember Member, GameMode Mode) {
        _Member = Member;
        bool isEmpty = (Member == null);
        m_emptyEffect.SetActive(false);
        m_joinEffect.SetActive(!isEmpty);
        m_HeadIcon.gameObject.SetActive(!isEmpty);
        m_labNickName.gameObject.SetActive(!isEmpty);
        // The slot's own image shows only when empty, and the empty effect stays off either way.
        GetComponent<Image>().enabled = isEmpty;
        if (isEmpty) return;

        m_labNickName.text = Member.Info.NickName;
        m_HeadIcon.Refresh(Member.Info.HeadIcon,Member.Info.HeadFrame);
    }
}
