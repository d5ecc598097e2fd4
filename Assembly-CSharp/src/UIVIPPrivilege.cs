/*
 * Drives one VIP privilege row. Refresh picks one of three states from the local player's VIP
 * record and sets the button text. OnClick then acts on the stored state. Refresh must run before
 * OnClick, because the click reads the privilege and state that Refresh saved.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPPrivilege : MonoBehaviour
{
    /// <summary>
    /// Button modes: show an unlock hint, jump to the privilege's view, or open the VIP purchase
    /// view.
    /// </summary>
    private enum VPStae
    {
        vpsUnlock,
        vpsUse,
        vpsPay,
    }

    public Text m_labTitle;
    public Text m_labBtnText;
    public Button m_btn;

    private VipPrivilege m_VP;
    private VPStae m_State;

    public void Refresh(VipPrivilege VP)
    {
        m_VP = VP;
        m_labTitle.text = m_VP.Title;
        m_State = VPStae.vpsUnlock;

        Player Player = Singleton<PlayerManager>.Instance.MyPlayer;
        // The player's growth value is turned into a level through the VIP level table. The
        // privilege is usable once that level reaches the privilege's required level.
        var Growth = Singleton<VipLevelManager>.Instance.GetItem(Player.VipGrowth);
        var PlayerLevel = Growth.Level;

        // A timestamp of zero or less gets the not-bought text. A positive one with invalid VIP
        // gets the buy-again text. Example: a level 3 player with valid VIP and a privilege
        // needing level 5 ends in the unlock state, with 5 formatted into the label.
        if (Player.VipExpiredTimestamp > 0)
        {
            if (Player.IsValidVip)
            {
                if (PlayerLevel >= VP.Level)
                {
                    m_State = VPStae.vpsUse;
                    m_labBtnText.text = Language.Use;
                }
                else
                {
                    m_State = VPStae.vpsUnlock;
                    m_labBtnText.text = string.Format(Language.VIPUnlock, VP.Level.ToString());
                }
            }
            else
            {
                m_State = VPStae.vpsPay;
                m_labBtnText.text = Language.BuyAgainVIP;
            }
        }
        else
        {
            m_State = VPStae.vpsPay;
            m_labBtnText.text = Language.NotBuyVIP;
        }
    }

    public void OnClick()
    {
        switch (m_State)
        {
            case VPStae.vpsUnlock:
                // The hint reuses the label that Refresh set, which is the required-level text.
                HintUtility.ShowHint(m_labBtnText.text);
                break;
            case VPStae.vpsUse:
                {
                    Debug.Log(m_VP.JumpView + "===" + m_VP.JumpParam);
                    // The opened view receives the privilege's parameter through CustomAction.
                    // UIVIPShopView, for example, reads it as the page toggle to select.
                    UIBaseView UI = UIViewManager.ShowView(m_VP.JumpView, null, null, false);
                    if (null != UI)
                        UI.CustomAction(m_VP.JumpParam);
                }
                break;
            case VPStae.vpsPay:
                Main.ShowBuyVipView();
                break;
        }
    }
}
