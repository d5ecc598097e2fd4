/*
 * Displays one reward as an icon, a count and optional name and description labels, and keeps the
 * description for the bubble hint shown on click. AwardDefine rewards take their icon from the
 * atlas the define names, while BoxAwardDefine rewards take it from the assigned m_SA atlas.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UIAwardItem : MonoBehaviour
{
    public Image m_imgIcon;
    public Text m_labCount;
    public Text m_labName;
    public Text m_description;

    public SpriteAtlas m_SA;

    string m_sName;
    string m_sDescript;

    public void OnClick()
    {
        UIBubbleHintView.ShowBubbleHint(GetComponent<RectTransform>(), m_sDescript, 2000);
    }

    public void Refresh(AwardDefine define, bool bDisplayName = true)
    {
        // Uses the define's own Amount as the count.
        Refresh(define, define.Amount, bDisplayName);
    }

    public void Refresh(AwardDefine define, int Count, bool bDisplayName = true)
    {
        // A non-empty AmountHint replaces the number; otherwise a count of 5 shows "5" and a count
        // of 0 or less shows nothing.
        if (string.IsNullOrEmpty(define.AmountHint))
        {
            m_labCount.text = Count > 0 ? Count.ToString() : string.Empty;
        }
        else
        {
            m_labCount.text = define.AmountHint;
        }

        // The name and description labels are optional and are skipped when unassigned.
        if (m_labName != null)
        {
            m_labName.gameObject.SetActive(bDisplayName);
        }

        m_sDescript = define.Description;
        m_sName = define.DisplayName;

        m_imgIcon.sprite = SpriteAtlasHelper.GetSprite(define.SpriteAtlas, define.Icon);

        if (m_labName != null)
        {
            m_labName.text = define.DisplayName;
        }

        if (m_description != null)
        {
            m_description.text = define.Description;
        }
    }

    public void Refresh(BoxAwardDefine BAD, bool bDisplayName = true)
    {
        // Unlike the other overload, the amount is always printed, even 0, and the description
        // label is left untouched.
        m_labCount.text = BAD.Amount.ToString();
        m_imgIcon.sprite = m_SA.GetSprite(BAD.Icon);
        m_sDescript = BAD.Description;
        m_sName = BAD.DisplayName;

        if (m_labName != null)
        {
            m_labName.gameObject.SetActive(bDisplayName);
            m_labName.text = BAD.DisplayName;
        }
    }
}
