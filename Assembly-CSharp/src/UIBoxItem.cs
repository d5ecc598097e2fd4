/*
 * Draws one box slot: title, countdown, icon, unlock/open button and the pay-to-open-now panel.
 * UIBoxView calls Refresh with a box, or null for an empty slot, plus a flag saying whether any
 * box is unlocking. Update re-runs Refresh each frame while this box is unlocking, so the
 * countdown keeps moving. Button clicks call BoxManager, which returns an error code at once. On
 * success a waiting indicator is shown, and UIBoxView's OnUnlock/OnOpen handlers hide it when the
 * result arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Models;
using AppCore;
using System;
using static AppCore.HintUtility;
using UnityEngine.U2D;














public class UIBoxItem : MonoBehaviour
{
    public Text m_labTitle;
    public Text m_labTime;
    public Toggle m_togBox;
    public Text m_labState;
    public Button m_btnState;
    public SpriteAtlas m_SA;
    public Image m_imgBox;

    public GameObject m_pnlOpenNow;
    public CurrencyIcon m_CI;
    public Text m_CostCount;
    Box m_Box;
    /// <summary>
    /// The flag from the last Refresh, kept so Update can redraw in the same mode.
    /// </summary>
    bool m_bUnlocking;

    public void OnClickHelp()
    {
        if (m_Box != null)
        {
            UIBubbleHintView.ShowBubbleHint(m_imgBox.rectTransform, m_Box.Define.Description);
        }
    }

    /// <summary>
    /// In unlocking mode a Locked box cannot start its own unlock. Its button hides, the open-now
    /// panel shows, and the time label reads the "other box unlocking" text. Outside that mode, a
    /// Locked box shows the Unlock button. Unlocking and Unlocked boxes draw alike in both modes,
    /// except that m_labState is set for Unlocking only outside unlocking mode.
    /// </summary>
    public void Refresh(Box B, bool Unlocking)
    {
        m_Box = B;
        m_bUnlocking = Unlocking;

        m_labTitle.gameObject.SetActive(m_Box != null);

        m_togBox.isOn = m_Box != null;
        // The toggle only marks the slot as occupied; users cannot change it.
        m_togBox.interactable = false;

        if (m_Box != null)
        {
            m_CostCount.text = m_Box.UnlockedOpenPrice.ToString();
            // The default remaining-time text, which the Locked branch in unlocking mode
            // overwrites.
            m_labTime.text = TimeSpan.FromSeconds(m_Box.RemainingUnlockTime).ToStringWithUnit();
            m_imgBox.sprite = m_SA.GetSprite(B.Define.Icon);
            m_CI.SetType(m_Box.Define.UnlockedOpenCurrencyType);
            if (Unlocking)
            {
                switch (B.State)
                {
                    case BoxState.Locked:
                        m_labTime.text = Language.OtherBoxUnlocking;
                        m_labTitle.text = TimeSpan.FromSeconds(m_Box.Define.UnlockDuration).ToStringWithUnit();
                        m_btnState.gameObject.SetActive(false);
                        m_pnlOpenNow.gameObject.SetActive(true);
                        m_btnState.interactable = false;
                        break;
                    case BoxState.Unlocking:
                        m_btnState.gameObject.SetActive(false);
                        m_pnlOpenNow.gameObject.SetActive(true);
                        m_btnState.interactable = false;
                        m_labTitle.text = Language.Unlocking;
                        break;
                    case BoxState.Unlocked:
                        m_btnState.gameObject.SetActive(true);
                        m_pnlOpenNow.gameObject.SetActive(false);
                        m_btnState.interactable = true;
                        m_labTitle.text = Language.Unlocked;
                        m_labState.text = Language.OpenNow;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (B.State)
                {
                    case BoxState.Locked:
                        m_btnState.gameObject.SetActive(true);
                        m_pnlOpenNow.gameObject.SetActive(false);
                        m_btnState.interactable = true;
                        m_labTitle.text = TimeSpan.FromSeconds(m_Box.Define.UnlockDuration).ToStringWithUnit();
                        m_labState.text = Language.Unlock;
                        break;
                    case BoxState.Unlocking:
                        m_btnState.gameObject.SetActive(false);
                        m_pnlOpenNow.gameObject.SetActive(true);
                        m_btnState.interactable = false;
                        m_labTitle.text = Language.Unlocking;
                        m_labState.text = Language.Unlocking;
                        break;
                    case BoxState.Unlocked:
                        m_btnState.gameObject.SetActive(true);
                        m_pnlOpenNow.gameObject.SetActive(false);
                        m_btnState.interactable = true;
                        m_labTitle.text = Language.Unlocked;
                        m_labState.text = Language.OpenNow;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            // An empty slot hides both actions, and its title is already hidden above; the time,
            // cost and icon keep whatever they last showed.
            m_btnState.gameObject.SetActive(false);
            m_pnlOpenNow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only an unlocking box is redrawn per frame; other states change only when UIBoxView calls
    /// Refresh again.
    /// </summary>
    void Update()
    {
        if (m_Box != null && m_Box.State == BoxState.Unlocking)
        {
            Refresh(m_Box, m_bUnlocking);
        }
    }

    public void OnClickOpenNow()
    {
        if (m_Box != null)
        {
            // The confirm text is filled with the open price and the currency name, and Open runs
            // only if the player accepts.
            ConfirmDialogView.Confirm(string.Format(Language.OpenBoxNowConfirm, m_Box.UnlockedOpenPrice.ToString(), CurrencyIcon.GetText(m_Box.Define.UnlockedOpenCurrencyType)), (bool ok) =>
            {
                if (ok)
                {//确认提示
                    int Error = BoxManager.Instance.Open(m_Box.Id);
                    HintUtility.ShowHintAtErrorCode(Error);
                    if (Error == ErrorCode.Success)
                    {
                        Waiting.Show();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Handles the main button: Locked starts an unlock and Unlocked opens the box. Unlocking has
    /// no case, so nothing happens.
    /// </summary>
    public void OnClick()
    {
        if (m_Box != null)
        {
            switch (m_Box.State)
            {
                case BoxState.Locked:
                    int Error = BoxManager.Instance.Unlock(m_Box.Id);
                    HintUtility.ShowHintAtErrorCode(Error);
                    if (Error == ErrorCode.Success)
                    {
                        Waiting.Show();
                    }
                    break;
                case BoxState.Unlocked:
                    int Error2 = BoxManager.Instance.Open(m_Box.Id);
                    HintUtility.ShowHintAtErrorCode(Error2);
                    if (Error2 == ErrorCode.Success)
                    {
                        Waiting.Show();
                    }
                    break;
            }
        }
    }
}
