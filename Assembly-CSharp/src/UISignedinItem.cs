/*
 * Shows one day of the daily sign-in calendar and lets the player pay to make up a missed day.
 * Refresh stores the award and day state, then shows the today marker, the award icon, amount and
 * name, and a mask over taken or past days. It shows the cost and the make-up button only for a
 * past day that was not taken. Clear hides every element and resets the stored state. OnClickCheck
 * confirms the cost before asking SignedinManager to take the award for the stored day.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;
using AppCore;
using Common;

public class UISignedinItem : MonoBehaviour
{
    public Text m_labDay;
    public Image m_imgIcon;
    public Image m_imgCheck;
    public Image m_imgMask;
    public Text m_labCount;
    public Text m_labName;


    public CurrencyIcon m_CI;
    public Text m_labCost;
    public Button m_btnCheck;

    public Image m_imgToday;

    private SignedinAward m_SA;
    private bool m_bTaked;
    private int m_Day;
    private int m_Today;
    public void Refresh(SignedinAward SA, bool bTaked, int Day, int Today)
    {
        m_SA = SA;
        m_bTaked = bTaked;
        m_Day = Day;
        m_Today = Today;
        // A missed day is one before today that was not taken. For example, Day 3 with Today 5,
        // not taken, shows the cost and button, while Day 5 does not.
        bool bNotLogined = !bTaked && m_Day < m_Today;
        m_imgToday.gameObject.SetActive(m_Day == m_Today);
        m_CI.gameObject.SetActive( bNotLogined );
        m_CI.SetType(m_SA.CurrencyType);
        m_labCost.gameObject.SetActive( bNotLogined );
        m_labCost.text = m_SA.Price.ToString();
        m_btnCheck.gameObject.SetActive(bNotLogined);
        m_labDay.gameObject.SetActive(true);
        m_labDay.text = Day.ToString() + Language.Day;
        m_imgIcon.gameObject.SetActive(true);
        m_imgIcon.sprite = SpriteAtlasHelper.GetSprite(
            m_SA.AwardDefine.SpriteAtlas, m_SA.AwardDefine.Icon);        
        m_labCount.gameObject.SetActive(true);
        m_labCount.text = m_SA.AwardDefine.Amount.ToString();
        // Taken or past days are masked, so a missed day is masked yet still offers the make-up
        // button.
        m_imgMask.gameObject.SetActive(bTaked||m_Day<m_Today);
        // m_imgCheck and m_labName may be unassigned; both are null-checked here and in Clear.
        if(m_imgCheck!=null)
        {
            Misc.SetActive(m_imgCheck.gameObject, bTaked);
        }
        if(m_labName!=null)
        {
            m_labName.gameObject.SetActive(true);
            m_labName.text = m_SA.AwardDefine.DisplayName;
        }
    }

    public void Clear()
    {
        m_SA = null;
        m_bTaked = false;
        m_Day = 0;
        m_Today = 0;
        m_imgToday.gameObject.SetActive(false);
        m_labDay.gameObject.SetActive(false);
        m_imgIcon.gameObject.SetActive(false);
        if (m_imgCheck != null)
        {
            m_imgCheck.gameObject.SetActive(false);
        }
        m_imgMask.gameObject.SetActive(false);
        m_labCount.gameObject.SetActive(false);
        if (m_labName != null)
        {
            m_labName.gameObject.SetActive(false);
        }
        m_CI.gameObject.SetActive(false);
        m_labCost.gameObject.SetActive(false);
        m_btnCheck.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the award and day stored by the last Refresh; a zero code shows a wait indicator.
    /// </summary>
    public void OnClickCheck()
    {
        ConfirmDialogView.Confirm(
            string.Format(Language.SignedinCheckConfirm, m_SA.Price.ToString(), CurrencyIcon.GetText(m_SA.CurrencyType)),
            ok =>
            {
                if (ok)
                {
                    int id = SignedinManager.Instance.TakeAward(m_Day);
                    HintUtility.ShowHintAtErrorCode(id);
                    if (id == 0)
                        Waiting.Show();
                }
            }, true);
    }
}
