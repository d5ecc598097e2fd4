/*
 * Shows one family member as a selectable row and reports a selection through OnClick. Refresh
 * fills the labels, sex toggle and head icon from the FamilyMember it keeps in m_FM.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Models;
using Assets.Scripts.Utils;

public class UIFamilyItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Family/PFBFamilyItem";

    public Text m_labNickName;
    public SexToggle m_togSex;
    public HeadIcon m_HeadIcon;
    public Text m_labTitle;
    public Text m_labActive;

    public event Action<UIFamilyItem> OnClick;

    public void OnClickItem(bool Value)
    {
        // Only a true Value raises OnClick, and a false one is ignored.
        if (Value)
        {
            OnClick?.Invoke(this);
        }
    }

    public FamilyMember m_FM;
    public void Refresh(FamilyMember FM)
    {
        m_FM = FM;
        m_labNickName.text = m_FM.NickName;
        m_labTitle.text = m_FM.Identity.GetDisplayName();
        m_togSex.Refresh(m_FM.Sex);
        m_HeadIcon.Refresh(m_FM.HeadIcon, m_FM.HeadFrame);
        // Online members show the online label. Others show how many days ago they last logged in,
        // as formatted by DaysAgoHelper.
        if (m_FM.IsOnline)
        {
            m_labActive.text = Language.Online;
        }
        else
        {
            m_labActive.text = DaysAgoHelper.ToString(m_FM.DaysAgoLogin);
        }
    }
}
