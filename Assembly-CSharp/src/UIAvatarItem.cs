/*
 * Shows one disguise in a list: its large image, price, status text and Use or Unlock buttons,
 * chosen by whether the player owns it, whether ownership is time-limited and its VIP level.
 * Refresh must run first, because the click handlers and Update read m_Define and m_Disguise,
 * which it sets. Update rewrites the remaining time every frame for time-limited disguises. The
 * change-cloth button only raises OnChangeCloth so that a listener can call ChangeCloth.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIAvatarItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Bag/PFBBagAvatarItem";

    public Image m_imgBig;
    public Image m_imgChageCloth;
    public Sprite[] m_sprsChageCloth;
    public Image m_imgBG;
    public Sprite[] m_sprsBG;

    public CurrencyIcon m_CI;
    public Text m_labPrice;
    public Text m_labTime;

    public Button m_btnUse;
    public Text m_labBtnUse;

    public Image m_imgUsing;

    public Button m_btnUnlock;
    public Text m_labBtnUnlock;

    public event Action<UIAvatarItem> OnChangeCloth;

    public DisguiseDefine m_Define;
    public Disguise m_Disguise;

    public UIAvatarItem()
    {

    }

    public void ChangeCloth(DisguiseDefine FashionDefine)
    {
        m_imgBig.sprite = SpriteAtlasHelper.GetSprite(FashionDefine.SpriteAtlas, FashionDefine.Image);
    }

    public void Refresh(DisguiseDefine Define)
    {
        if (Define == null)
        {
            Debug.LogError("AvatarItem Define is null!");
            return;
        }

        m_Define = Define;

        Player player = PlayerManager.Instance.MyPlayer;

        // m_Disguise stays null when the player has no disguise under this define's name, which
        // selects the not-owned branch below.
        m_Disguise = null;

        player.Disguises.TryGetValue(Define.Name, out m_Disguise);

        GoodsDefine GD = Singleton<DefineManager>.Instance.GetDefine<GoodsDefine>(m_Define.Goods);
        // Returning here leaves m_Define and m_Disguise set but every widget as an earlier Refresh
        // left it.
        if (GD == null)
        {
            Debug.LogError(m_Define.Goods + " Define is null");
            return;
        }

        m_CI.SetType(GD.CurrencyType);
        m_labPrice.text = CurrencyIcon.GetPrice(GD.CurrencyType, GD.Price);
        // The price is shown by default and hidden below for VIP-locked and permanently owned
        // disguises.
        m_labPrice.transform.parent.gameObject.SetActive(true);

        if (m_Disguise == null)
        {
            // Index 1 of both sprite arrays marks not owned and index 0 marks owned, so each array
            // needs at least two entries.
            m_imgChageCloth.sprite = m_sprsChageCloth[1];
            m_imgBG.sprite = m_sprsBG[1];

            // VIP-gated disguises swap the price for the VIP requirement text, and the unlock
            // button is shown only if the VIPBuyBtn switch allows it.
            if (m_Define.VipLevel > 0)
            {
                m_labPrice.transform.parent.gameObject.SetActive(false);
                m_labTime.transform.parent.gameObject.SetActive(true);
                m_labTime.text = string.Format(Language.VIPUnlock, m_Define.VipLevel.ToString());
                m_labBtnUnlock.text = Language.Unlock;
                m_btnUnlock.gameObject.SetActive(SwitchButtonMask.Check(SwitchNames.VIPBuyBtn));
            }
            else
            {
                m_labTime.transform.parent.gameObject.SetActive(false);
                m_labBtnUnlock.text = Language.UnlockForevery;
                m_btnUnlock.gameObject.SetActive(true);
            }

            m_btnUse.gameObject.SetActive(false);
            m_imgUsing.gameObject.SetActive(false);

            m_imgBig.sprite = SpriteAtlasHelper.GetSprite(m_Define.SpriteAtlas, m_Define.Image);
        }
        else
        {
            // Starts from the owned disguise's image, then replaces it with the image of its
            // Fashion define when that name resolves.
            m_imgBig.sprite = SpriteAtlasHelper.GetSprite(m_Disguise.Define.SpriteAtlas, m_Disguise.Define.Image);
            var DD = Singleton<DefineManager>.Instance.GetDefine<DisguiseDefine>(m_Disguise.Fashion);
            if (DD != null)
            {
                m_imgBig.sprite = SpriteAtlasHelper.GetSprite(DD.SpriteAtlas, DD.Image);
            }
            m_imgChageCloth.sprite = m_sprsChageCloth[0];
            m_imgBG.sprite = m_sprsBG[0];

            bool bUsing = false;

            // In use means the player's current fashion define has a Role equal to this define's
            // Name; the Use button and the in-use marker are never shown together.
            var disguiseDefine = Singleton<DefineManager>.Instance.GetDefine<DisguiseDefine>(player.Fashion);
            if (disguiseDefine != null)
            {
                bUsing = (disguiseDefine.Role == m_Define.Name);
            }

            m_btnUse.gameObject.SetActive(!bUsing);
            m_imgUsing.gameObject.SetActive(bUsing);

            m_labTime.transform.parent.gameObject.SetActive(true);

            // Time-limited ownership keeps the price and offers a permanent unlock, and its time
            // text is filled by Update; permanent ownership hides both and shows VIP or Forever
            // instead.
            if (m_Disguise.IsTimeliness)
            {
                m_btnUnlock.gameObject.SetActive(true);
                m_labBtnUnlock.text = Language.UnlockForevery;
                m_labBtnUse.text = Language.UseLimitedTime;
            }
            else
            {
                m_labPrice.transform.parent.gameObject.SetActive(false);
                m_btnUnlock.gameObject.SetActive(false);
                if (m_Disguise.Define.VipLevel > 0)
                {
                    m_labTime.text = Language.VIP;
                }
                else
                {
                    m_labTime.text = Language.Forever;
                }
                m_labBtnUse.text = Language.Use;
            }
        }
    }

    public void OnClickUse()
    {
        // An expired disguise opens the shop view with a custom action string instead of being
        // used.
        if (m_Disguise.IsExpired)
        {
            UIBaseView View = UIViewManager.ShowView("UIShopView");
            View.CustomAction("togLineCellFace");
        }
        else
        {
            int code = DisguiseManager.Instance.Use(m_Define.Name);

            HintUtility.ShowHintAtErrorCode(code);

            if (code == (int)ErrorCode.Success)
            {
                // The waiting indicator is shown only when Use reported success.
                Waiting.Show();
            }
        }
    }

    public void OnClickUnlock()
    {
        // Opens the goods info only for disguises that are not owned.
        if (m_Disguise == null)
        {
            UIGoodsInfoView.ShowView(m_Define.Goods, true);
        }
    }

    public void OnClickChangeCloth()
    {
        if (OnChangeCloth != null)
        {
            OnChangeCloth(this);
        }
    }

    void Update()
    {
        if (m_Disguise != null && m_Disguise.IsTimeliness)
        {
            // RemainingTime is read as seconds and reformatted on every frame.
            m_labTime.text = TimeSpan.FromSeconds(m_Disguise.RemainingTime).ToStringWithUnit();
        }
    }
}
