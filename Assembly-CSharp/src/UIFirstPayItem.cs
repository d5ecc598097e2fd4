/*
 * Fills one first-purchase offer row from a GoodsDefine and keeps its status line current. Refresh
 * copies the define's title, both prices, the saving hint and a per-day background, then compares
 * the player's FinishGuideForDay with the define's OnlyForDay to mark the offer as missed, not yet
 * open or current. A current offer shows a countdown that Update rewrites every frame, while
 * missed and not-open offers keep the fixed text set in Refresh.
 */
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;

public class UIFirstPayItem : MonoBehaviour
{
    public const string RES_NAME = "Views/VIP/PFBVIPFirstPayItem";

    public Toggle m_Toggle;
    public Text m_labTitle;
    public CurrencyIcon m_CI;
    public Text m_labPrice;
    public CurrencyIcon m_SrcCI;
    public Text m_labSrcPrice;
    public Text m_labCountDown;
    public GoodsDefine m_Define;
    public Sprite[] m_sprsSaveBG;
    public Image m_imgSaveBG;
    public Text m_labSave;
    public Image m_imgMiss;

    public void Refresh(GoodsDefine Define)
    {
        m_Define = Define;

        m_labTitle.text = m_Define.DisplayName;
        m_CI.SetType(m_Define.CurrencyType);
        m_SrcCI.SetType(m_Define.CurrencyType);
        m_labPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.Price);
        m_labSrcPrice.text = CurrencyIcon.GetPrice(m_Define.CurrencyType, m_Define.OriginalPrice);
        m_labSave.text = m_Define.PriceSaveHint;
        // OnlyForDay is used as a 1-based index, so it must be at least 1 and no larger than the
        // length of m_sprsSaveBG; day 1 takes the first sprite.
        m_imgSaveBG.sprite = m_sprsSaveBG[m_Define.OnlyForDay - 1];

        // 不可购买
        var player = PlayerManager.Instance.MyPlayer;
        int maxAccess = player.FinishGuideForDay;
        // Example: FinishGuideForDay 2 makes the day-1 offer missed, shows the not-open text on
        // the day-3 offer, and leaves the day-2 offer to the countdown in Update.
        var isMiss = maxAccess > m_Define.OnlyForDay;
        m_imgMiss.gameObject.SetActive(isMiss);
        m_imgSaveBG.gameObject.SetActive(!isMiss);

        if (isMiss)
        {
            m_labCountDown.text = Language.MissFirstPay;
        }

        if (maxAccess < m_Define.OnlyForDay)
        {
            m_labCountDown.text = Language.NotOpenAwardVIP;
        }

        // Called directly so a current-day countdown appears at once instead of one frame later.
        Update();
    }

    private void Update()
    {
        // Stays null until Refresh runs, so a pooled item that has not been filled yet does
        // nothing here.
        if (m_Define != null)
        {
            var player = PlayerManager.Instance.MyPlayer;
            if (player.FinishGuideForDay == m_Define.OnlyForDay)
            {
                m_labCountDown.text = TimeSpan.FromSeconds(player.FinishGuideForDayRemainingTime).ToStringWithUnit();
            }
        }
    }
}
