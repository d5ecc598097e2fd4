/*
 * Row widget shared by the star and pass rankings. One of two Refresh overloads fills the common
 * fields plus the last text label, which shows a level name for pass ranks and a star count for
 * star ranks. A toggle turning on forwards the row through OnClick.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using Models;

public class UIRankPVEItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Rank/PFBRankPVEItem";
    public UIRankIndex m_Index;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;
    public Text m_labText;
    public event Action<UIRankPVEItem> OnClick;
    public PassRank m_PassRank;

    /// <summary>
    /// Only the field matching the Refresh overload last called is updated; the other keeps
    /// whatever an earlier Refresh stored.
    /// </summary>
    public StarRank m_StarRank;

    public void Refresh(PassRank PR)
    {
        m_PassRank = PR;
        m_Index.SetIndex((int)PR.Place);
        m_HeadIcon.Refresh(PR.HeadIcon, PR.HeadFrame);
        m_TogSex.Refresh(PR.Sex);
        m_labNickName.text = PR.NickName;
        // A pass rank without a Level shows an empty label instead of throwing.
        if (PR.Level != null)
        {
            m_labText.text = PR.Level.Name;
        }
        else
        {
            m_labText.text = string.Empty;
        }
    }

    public void Refresh(StarRank SR)
    {
        m_StarRank = SR;
        m_Index.SetIndex((int)SR.Place);
        m_HeadIcon.Refresh(SR.HeadIcon, SR.HeadFrame);
        m_TogSex.Refresh(SR.Sex);
        m_labNickName.text = SR.NickName;
        m_labText.text = SR.Star.ToString();
    }

    public void OnClickItem(bool Value)
    {
        if (Value)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }
}
