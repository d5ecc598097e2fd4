/*
 * Shows one player buff as an icon with a live countdown. Refresh stores the buff and takes its
 * sprite from the atlas by the define's icon name. Update rewrites the remaining time as text
 * every frame. OnClick shows a hint with the buff's display name and the same remaining-time text.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using System;
using Common;
using Models;

////////////////////////////////////////////////////////////////////////////////
// class UIBufferItem
//
// Buffer Icon

public class UIBufferItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Buffer/PFBBufferItem";

    public Text m_labCountDown;
    public Image m_imgIcon;
    public SpriteAtlas m_SA;
    public Buff m_Buff;
    // Interface
    public void Refresh(Buff B)
    {
        m_Buff = B;
        m_imgIcon.sprite = m_SA.GetSprite(B.Define.Icon);
    }

    // Interface
    //------------------------------------
    void Update()
    {
        // Until Refresh has run, m_Buff is null and the label keeps whatever text it already had.
        if(m_Buff != null)
        {
            m_labCountDown.text = TimeSpanExtensions.ToStringWithUnit(TimeSpan.FromSeconds((double)m_Buff.RemainingTime), true);
        }
        
    }
    public void OnClick()
    {
        string hintString = TimeSpanExtensions.ToStringWithUnit(TimeSpan.FromSeconds((double)m_Buff.RemainingTime), true);
        HintUtility.ShowHint(string.Format(Language.BufferHint, m_Buff.Define.DisplayName, hintString));
    }
}
