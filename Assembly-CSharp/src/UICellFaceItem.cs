/*
 * One row for an owned line-cell-face disguise, showing its icon, name, a time label and a check
 * mark when it is the player's current LineCellFace. Turning the row's toggle on raises OnClick
 * for the owning page. Update keeps the remaining-time text ticking, and OnClickUse either
 * requests the use or sends the player to the shop when the disguise has expired.
 */
using Models;
using System;
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using TimeSpan = System.TimeSpan;

public class UICellFaceItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Bag/PFBCellFaceItem";

    public Toggle m_Toggle;
    public Image m_imgIcon;
    public Image m_imgCheck;
    public Text m_labName;
    public Text m_labTime;
    public Button m_btnUse;
    public Disguise m_D;
    public event Action<UICellFaceItem> OnClick;

    /// <summary>
    /// A disguise counts as in use when the player's LineCellFace equals the define's Name.
    /// </summary>
    public bool IsUsing()
    {
        return Common.Singleton<PlayerManager>.Instance.MyPlayer.LineCellFace == m_D.Define.Name;
    }

    /// <summary>
    /// Only turning the toggle on raises OnClick; turning it off is ignored.
    /// </summary>
    public void OnClickItem(bool Value)
    {
        if (Value)
        {
            if (OnClick != null)
                OnClick(this);
        }
    }

    public void Refresh(Disguise D)
    {
        m_D = D;
        m_imgIcon.sprite = SpriteAtlasHelper.GetSprite(D.Define.SpriteAtlas, D.Define.Icon);
        m_labName.text = D.Define.DisplayName;
        // Label order: a timed disguise shows TimeOut or its remaining time; otherwise VipLevel
        // above 0 shows VIP; otherwise it shows Forever.
        if(D.IsTimeliness)
        {
            if (D.IsExpired)
            {
                m_labTime.text = Language.TimeOut ;
            }
            else
            {
                m_labTime.text = TimeSpan.FromSeconds(D.RemainingTime).ToStringWithUnit(true, false);
            }
        }
        else if(D.Define.VipLevel > 0)
        {
            m_labTime.text = Language.VIP;
        }
        else
        {
            m_labTime.text = Language.Forever;
        }
        var player = Common.Singleton<PlayerManager>.Instance.MyPlayer;
        bool bCheck = IsUsing();
        Misc.SetActive(m_imgCheck.gameObject, bCheck);
        // The row's own use button is always hidden; the page's button calls OnClickUse instead.
        Misc.SetActive(m_btnUse.gameObject, false);
    }

    public void OnClickUse()
    {
        // An expired disguise is not used; the shop opens on its "togLineCellFace" tab.
        if(m_D.IsExpired)
        {
            var View = UIViewManager.ShowView("UIShopView", null);
            View.CustomAction("togLineCellFace");
            return;
        }
        var code = Common.Singleton<DisguiseManager>.Instance.Use(m_D.DefineName);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == (int)ErrorCode.Success)
            Waiting.Show();
    }

    void Update()
    {
        // Refreshes the countdown each frame until expiry. The TimeOut text appears only on the
        // next Refresh.
        if (m_D != null && !m_D.IsExpired && m_D.IsTimeliness)
        {
            m_labTime.text = TimeSpan.FromSeconds(m_D.RemainingTime).ToStringWithUnit(true, false);
        }
    }
}
