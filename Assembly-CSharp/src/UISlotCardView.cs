/*
 * A prop card drawing screen with one card button per package type. While open, it listens to
 * PropsCardManager.OnDraw and redraws the prices, prop counts and Chase free-draw state every
 * frame. A click either confirms the price first, when that card's cost label is visible, or draws
 * at once. The draw plays an effect for m_effectDuration seconds, then calls PropsCardManager.Draw
 * and shows a waiting indicator until OnDraw reports the result. OnDraw then offers the shop for
 * certain codes or shows the award view on success.
 */
using AppCore;
using Common;
using DG.Tweening;
using Models;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISlotCardView : UIBaseView
{
    public const string VIEW_NAME = "UISlotCardView";

    /// <summary>
    /// Indexed by the PropsPackageType value itself, so it needs an element for every type value
    /// present in Drawings.
    /// </summary>
    public UISlotCost[] m_Costs;
    /// <summary>
    /// Element i here and in m_imgSmallIcons belongs to package type value i+1, whose cost label is
    /// m_Costs[i+1].
    /// </summary>
    public PropCountLabel[] m_PropCounts; 
    public Image[] m_imgSmallIcons;

    public Text m_labFreeOpen;
    public Text m_labFreeCount;
    public Text m_labFreeCountDown;
    /// <summary>
    /// Real-time seconds the draw effect plays before the draw request is sent.
    /// </summary>
    public float m_effectDuration;

    /// <summary>
    /// Both arrays are indexed by the type value minus one.
    /// </summary>
    public GameObject[] m_slotBtnCards;
    public GameObject[] m_Effects;

    [SerializeField]
    private AudioClip _drawingCardSound;
    [SerializeField]
    private AudioClip _drawingCardAwardSound;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        // Refreshing before subscribing makes the first frame correct.
        RefreshView();
        PropsCardManager.Instance.OnDraw += OnDraw;

        // Turns every effect off and every card on, the same state ShowEffect leaves when it
        // finishes.
        foreach (var effect in m_Effects)
        {
            effect.SetActive(false);
        }
        foreach (var card in m_slotBtnCards)
        {
            card.SetActive(true);
        }
    }

    protected override void DoCloseStart()
    {
        PropsCardManager.Instance.OnDraw -= OnDraw;

        base.DoCloseStart();
    }

    public void OnClickHelp(int Type)
    {
        // Type is the PropsPackageType value, and the bubble anchors to card Type-1; nothing is
        // shown if Drawings has no entry for that type.
        PropsPackageType PPT = (PropsPackageType)Type;
        foreach (var kv in PropsCardManager.Instance.Drawings)
        {
            if (PPT == kv.Key)
            {
                UIBubbleHintView.ShowBubbleHint(m_slotBtnCards[Type - 1].GetComponent<RectTransform>(), kv.Value.Help);
                return;
            }
        }
    }

    public void RefreshView()
    {
        foreach (var kv in PropsCardManager.Instance.Drawings)
        {
            m_Costs[(int)kv.Key].Refresh(kv.Value);
        }
        var player = PlayerManager.Instance.MyPlayer;
        for (int i = 0; i < m_PropCounts.Length; i++)
        {
            // Types other than Chase show the owned-prop icon when the count is above zero and
            // otherwise show the cost, so the cost is visible only when the draw must be paid for.
            if (i > 0)
            {
                Misc.SetActive(m_imgSmallIcons[i].gameObject, m_PropCounts[i].GetCount() > 0);
                Misc.SetActive(m_Costs[i + 1].gameObject, m_PropCounts[i].GetCount() == 0);
            }
            else
            {
                // Index 0 is Chase, the only type with free draws. With none left it behaves like
                // the other types. During cooldown it shows the countdown plus the usual icon or
                // cost. Outside cooldown it shows the free label and count and hides both the icon
                // and the cost, so Draw skips the confirmation. Example: 2 free draws, no
                // cooldown, 0 props gives a hidden cost and a draw that starts at once.
                m_labFreeCount.text = player.ChaseFreeDrawTimes.ToString();
                if (player.ChaseFreeDrawTimes == 0)
                {
                    Misc.SetActive(m_labFreeOpen.gameObject, false);
                    Misc.SetActive(m_labFreeCount.gameObject, false);
                    Misc.SetActive(m_labFreeCountDown.gameObject, false);
                    Misc.SetActive(m_imgSmallIcons[i].gameObject, m_PropCounts[i].GetCount() > 0);
                    Misc.SetActive(m_Costs[i + 1].gameObject, m_PropCounts[i].GetCount() == 0);
                }
                else
                {
                    Misc.SetActive(m_labFreeCountDown.gameObject, player.InChaseFreeDrawCd);
                    Misc.SetActive(m_labFreeOpen.gameObject, !player.InChaseFreeDrawCd);
                    Misc.SetActive(m_imgSmallIcons[i].gameObject, m_PropCounts[i].GetCount() > 0 && player.InChaseFreeDrawCd);
                    Misc.SetActive(m_Costs[i + 1].gameObject, m_PropCounts[i].GetCount() == 0 && player.InChaseFreeDrawCd);
                    if (player.InChaseFreeDrawCd)
                    {
                        Misc.SetActive(m_labFreeCount.gameObject, false);
                        // The remaining cooldown is given in seconds and formatted with units.
                        m_labFreeCountDown.text = TimeSpan.FromSeconds(player.ChaseFreeDrawCdRemainingTime).ToStringWithUnit();
                    }
                    else
                    {
                        Misc.SetActive(m_labFreeCount.gameObject, true);
                    }
                }
            }
        }
    }

    void Update()
    {
        // Refreshing every frame keeps the countdown and counts current without extra events.
        RefreshView();
    }

    void OnDraw(PropsCardManager arg1, int code, List<PropsCardFragmentDefine> arg3)
    {
        // Hides the waiting indicator that ShowEffect showed after a successful request.
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);

        string money = "";
        string ShopPage = "";
        bool needShopping = false;
        // Each of codes 5, 6 and 19 is paired with a currency name and a shop tab, and any of them
        // adds a prompt to buy that currency after the generic hint shown above.
        switch (code)
        {
            case 5:
                needShopping = true;
                money = Language.PointCurrency;
                ShopPage = "togRecommend";
                break;

            case 6:
                needShopping = true;
                money = Language.Diamond;
                ShopPage = "togDiamond";
                break;

            case 19:
                needShopping = true;
                money = Language.Coin;
                ShopPage = "togRecommend";
                break;
        }
        if (needShopping == true)
        {
            // The shop opens only if the player confirms, and CustomAction receives the tab name.
            ConfirmDialogView.Confirm(string.Format(Language.BuyCurrencyHint, money), (ok) =>
            {
                if (ok)
                {
                    var shopView = UIViewManager.ShowView(nameof(UIShopView));
                    shopView.CustomAction(ShopPage);
                }
            });
        }

        if (ErrorCode.Success == code)
        {
            UISound.GetInstance().PlayOneShot(_drawingCardAwardSound);
            var view = UIViewManager.ShowView(nameof(UIFragmentAwardView)) as UIFragmentAwardView;
            view.RefreshView(arg3);
        }
    }

    void Draw(PropsPackageType PPT)
    {
        // The indexer throws if Drawings has no entry for this type.
        var PPD = PropsCardManager.Instance.Drawings[PPT];
        // A visible cost label means a paid draw, so the price is confirmed first. Otherwise the
        // draw is free or uses an owned prop and the effect starts at once.
        if (m_Costs[(int)PPT].gameObject.activeSelf)
        {
            ConfirmDialogView.Confirm(string.Format(Language.SlotCostHint, PPD.Price, CurrencyIcon.GetText(PPD.CurrencyType)), (ok) =>
            {
                if (ok)
                {
                    // Checking before the effect means no animation plays for a draw that would be
                    // rejected.
                    int code = PropsCardManager.Instance.DrawCheck(PPT);
                    if (ErrorCode.Success == code)
                    {
                        StartCoroutine(ShowEffect(PPT));
                    }
                    else
                    {
                        HintUtility.ShowHintAtErrorCode(code);
                    }    
                }
            });
        }
        else
        {
            StartCoroutine(ShowEffect(PPT));
        }
    }

    public void OnClickZhuDian()
    {
        // Button handlers, one per package type.
        Draw(PropsPackageType.Chase);
    }

    public void OnClickLingTong()
    {
        Draw(PropsPackageType.Smart);
    }

    public void OnClickXingChi()
    {
        Draw(PropsPackageType.Speed);
    }

    IEnumerator ShowEffect(PropsPackageType type)
    {
        // Type values start at 1 here, so value 1 uses element 0.
        int ind = (int)type - 1;
        var effect = m_Effects[ind];
        var card = m_slotBtnCards[ind];
        effect.SetActive(true);
        card.SetActive(false);
        UISound.GetInstance().PlayOneShot(_drawingCardSound);
        // A real-time wait, so the effect still finishes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(m_effectDuration);
        // The request is sent only after the effect. On success, the waiting indicator stays until
        // OnDraw hides it.
        int code = PropsCardManager.Instance.Draw(type);
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCode.Success)
        {
            Waiting.Show();
        }
        effect.SetActive(false);
        card.SetActive(true);
    }
}
