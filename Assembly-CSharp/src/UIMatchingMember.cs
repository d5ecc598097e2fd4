/*
 * Fills one matching slot with a member's name and avatar, or shows the empty effect when the
 * member is null. It also picks the slot's background by side.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIMatchingMember : MonoBehaviour
{
    public Text m_labNickName;
    public Text m_labLevel;
    public Avatar m_Avatar;

    public GameObject m_emptyEffect;
    public GameObject m_joinEffect;
    public FightMatchMember _Member;

    public Sprite[] m_sprsBG;
    public Image m_imgBG;

    int m_Index = 0;
    bool m_bIs3V3 = false;
    public void Refresh(FightMatchMember Member, GameMode Mode,int Index,bool bIs3V3)
    {
        _Member = Member;
        m_Index = Index;
        m_bIs3V3 = bIs3V3;
        bool isEmpty = (Member == null);
        m_emptyEffect.SetActive(isEmpty);
        m_joinEffect.SetActive(!isEmpty);

        // In 3v3, indexes 0 to 2 use the first background and 3 up use the second, so index 4
        // gives m_sprsBG[1]. Other modes always use the first.
        if (m_bIs3V3)
        {
            if (Index < 3)
                m_imgBG.sprite = m_sprsBG[0];
            else
                m_imgBG.sprite = m_sprsBG[1];
        }
        else
        {
            m_imgBG.sprite = m_sprsBG[0];
        }
        m_labNickName.gameObject.SetActive(!isEmpty);
        m_labLevel.gameObject.SetActive(!isEmpty);
        m_Avatar.gameObject.SetActive(!isEmpty);

        if (isEmpty) return;

        m_labNickName.text = Member.Info.NickName;
        // The level label is shown but left blank.
        m_labLevel.text = "";
        m_Avatar.Refresh(Member.Info.Fashion);
    }
}
