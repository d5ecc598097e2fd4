/*
 * One fashion entry: icon, name, time or VIP label, buy button and in-use marker, filled from the
 * player's disguise collection. Refresh fills it. OnChangeValue turns a toggle switching on into
 * an OnClickFasion event, except while Refresh itself is changing the toggle. Update keeps the
 * remaining time of timed fashions counting down.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

using Common;

using AppCore;

using Models;
using UnityEngine.EventSystems;
public class UIFasionItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Bag/PFBFasionItem";
    public Toggle m_Toggle;
    public Image m_imgIcon;
    public Text m_labName;
    public Text m_labTime;
    public Button m_btnBuy;
    public Image m_imgUsing;

    public DisguiseDefine m_FasionDefine;
    public Disguise m_Fasion;
    public DisguiseDefine m_RoleDefine;
    public Disguise m_Role;


    public event Action<UIFasionItem> OnClickFasion;

    /// <summary>
    /// True only during Refresh, so isOn changes made there raise no click event.
    /// </summary>
    bool bRefeshing;
    public void Refresh(DisguiseDefine FasionDefine, DisguiseDefine RoleDefine)
    {
        bRefeshing = true;
        m_Toggle.isOn = false;

        m_FasionDefine = FasionDefine;
        m_RoleDefine = RoleDefine;
        m_labName.text = m_FasionDefine.DisplayName;

        var player = PlayerManager.Instance.MyPlayer;
        m_Fasion = null;
        player.Disguises.TryGetValue(m_FasionDefine.Name, out m_Fasion);

        m_Role = null;
        player.Disguises.TryGetValue(m_RoleDefine.Name, out m_Role);

        m_imgIcon.sprite = SpriteAtlasHelper.GetSprite(m_FasionDefine.SpriteAtlas, m_FasionDefine.Icon);
        // Unowned: the buy button shows only when the define names Goods, and the label shows a
        // VIP requirement when VipLevel > 0. For example, VipLevel 3 formats Language.VIPUnlock
        // with "3".
        if (m_Fasion == null)
        {
            m_imgUsing.gameObject.SetActive(false);
            m_labTime.gameObject.SetActive(false);
            m_btnBuy.gameObject.SetActive(!string.IsNullOrEmpty(m_FasionDefine.Goods));


            if (FasionDefine.VipLevel > 0)
            {
                m_labTime.gameObject.SetActive(true);
                m_labTime.text = string.Format(Language.VIPUnlock, FasionDefine.VipLevel.ToString());
            }
            else
            {
                m_labTime.gameObject.SetActive(false);
            }
        }
        else
        {
            // Owned: the in-use marker shows when the role's Fashion equals this fashion's Name.
            // The toggle is turned on for any owned fashion of an owned role, and UIFashionPage
            // corrects that afterwards.
            if (m_Role == null)
            {
                m_imgUsing.gameObject.SetActive(false);
            }
            else
            {
                m_imgUsing.gameObject.SetActive(m_Role.Fashion == m_FasionDefine.Name);
                m_Toggle.isOn = true;
            }
            m_btnBuy.gameObject.SetActive(false);
            m_labTime.gameObject.SetActive(true);

            // Permanent fashions show VIP or Forever; timed ones get their text from Update.
            if (!m_Fasion.IsTimeliness)
            {
                if (m_Fasion.Define.VipLevel > 0)
                {
                    m_labTime.text = Language.VIP;
                }
                else
                {
                    m_labTime.text = Language.Forever;
                }
            }
        }


        bRefeshing = false;
    }

    /// <summary>
    /// Opens the goods info only for a fashion the player does not own.
    /// </summary>
    public void OnClickBuy()
    {
        if (m_Fasion == null)
        {
            UIGoodsInfoView.ShowView(m_FasionDefine.Goods, true);
        }
    }

    public void OnChangeValue(bool bValue)
    {
        if(bValue && OnClickFasion != null && !bRefeshing)
        {
            OnClickFasion(this);
        }
    }

    /// <summary>
    /// Runs every frame, but only owned timed fashions update the label.
    /// </summary>
    private void Update()
    {
        if(m_Fasion != null && m_Fasion.IsTimeliness)
        {
            m_labTime.text = TimeSpan.FromSeconds(m_Fasion.RemainingTime).ToStringWithUnit();
        }
    }
}
