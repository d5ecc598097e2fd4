/*
 * Draws one card slot of a suit and handles taps on it according to the bag's mode. Refresh stores
 * what the bag passes in and picks the look. A slot with no card shows an add icon if the slot is
 * unlocked or a lock icon if not, while a filled slot shows the card's name and icon. OnClick
 * works from the stored slot index, card define and target card. In wear mode it asks to put the
 * target card into this slot. In card mode it explains an empty slot or opens the card's info
 * view. In room mode it opens the bag view.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.U2D;
using Common;
using Models;
using AppCore;

////////////////////////////////////////////////////////////////////////////////
// class UICardCarryItem
// 

public class UICardCarryItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Card/PFBCardCarryItem";

    public UICardName m_labCardName;
    public Image m_imgIcon;
    public SpriteAtlas m_SA;
    public Animation m_Ani;
    public RectTransform m_BubbleTarget;

    private PropsCardDefine m_CardDefine;
    private int m_Index;
    public UICardCarryBag.ECardCarryModel m_CardCarryModel;
    private PropsCard m_TargetCard;

    // Interface
    //------------------------------------

    public void Refresh(PropsCardDefine CardDefine, int Index, UICardCarryBag.ECardCarryModel Mode, PropsCard TargetCard, RectTransform BubbleTarget)
    {
        m_BubbleTarget = BubbleTarget;
        m_TargetCard = TargetCard;
        m_CardCarryModel = Mode;
        m_CardDefine = CardDefine;
        m_Index = Index;
        // The unlock state is read once here and used both for the empty-slot icon and for the
        // animation.
        bool bUnlocked = PlayerManager.Instance.MyPlayer.IsUnlockedPropsCardSlot(Index);

        if (m_CardDefine == null)
        {
            Misc.SetActive(m_labCardName.gameObject, false);
            if (bUnlocked)
            {
                m_imgIcon.sprite = m_SA.GetSprite("Add");
            }
            else
            {
                m_imgIcon.sprite = m_SA.GetSprite("Lock");
            }
        }
        else
        {
            Misc.SetActive(m_labCardName.gameObject, true);
            m_labCardName.Refresh(m_CardDefine);
            m_imgIcon.sprite = m_SA.GetSprite(m_CardDefine.Icon);
        }

        // Only wear mode on an unlocked slot animates. Every other case stops the animation, so a
        // reused pooled item does not keep playing it.
        if(m_CardCarryModel == UICardCarryBag.ECardCarryModel.ccmWear & bUnlocked)
        {
            m_Ani.Play();
        }
        else
        {
            m_Ani.Stop();
        }
    }

    public void OnClick()
    {
        switch (m_CardCarryModel)
        {
            case UICardCarryBag.ECardCarryModel.ccmWear:
                // Sends the target card's define name with the current suit and this slot index.
                // The waiting indicator is shown only when the request is accepted with 0.
                int CurrentSuitIndex = PlayerManager.Instance.MyPlayer.CurrentPropsCardSuitIndex;
                int Error = Singleton<PropsCardManager>.Instance.Wear(m_TargetCard.DefineName, CurrentSuitIndex, m_Index);
                HintUtility.ShowHintAtErrorCode(Error);
                if (Error == 0)
                {
                    Waiting.Show();
                }
                break;

            case UICardCarryBag.ECardCarryModel.ccmCard:
                if (m_CardDefine == null)
                {
                    if (PlayerManager.Instance.MyPlayer.IsUnlockedPropsCardSlot(m_Index))
                    {
                        UIBubbleHintView.ShowBubbleHint(m_BubbleTarget, Language.EmptyCarryCardHint);
                    }
                    else
                    {
                        // Unlock conditions are read per slot index, and a slot index outside the
                        // table shows no hint at all.
                        PropsCardSlotUnlockCondition[] Conditions = Singleton<ConfigManager>.Instance.Get<PropsCardSlotUnlockCondition[]>("PropsCardSlotUnlockConditions.json");
                        if ((m_Index >= 0) && (m_Index < Conditions.Length))
                        {
                            PropsCardSlotUnlockCondition Condition = Conditions[m_Index];
                            String ScoreName = Singleton<ScoreManager>.Instance.GetItem(Condition.Score).Name;
                            String DivisionName = Singleton<DivisionManager>.Instance.GetItem(Condition.DivisionExp).Name;
                            // The third format argument stays empty unless the condition has a VIP
                            // level above -1. For example, with VipLevel 3, VipLevelHint is
                            // formatted with 3 and that text fills the third argument instead.
                            String HintText = String.Format(Language.UnlockCarryCardHint, ScoreName, DivisionName, "");
                            if (Condition.VipLevel > -1)
                            {
                                String VipLevelHintText = String.Format(Language.VipLevelHint, Condition.VipLevel);
                                HintText = String.Format(Language.UnlockCarryCardHint, ScoreName, DivisionName, VipLevelHintText);
                            }
                            HintUtility.ShowHint(HintText);
                        }
                    }
                }
                else
                {
                    UICardInfoView CardInfoView = UIViewManager.ShowView("UICardInfoView") as UICardInfoView;
                    PropsCard MyPropsCard;
                    // Looks up the player's own copy of the slot's card by define name, for the
                    // info view to show.
                    PlayerManager.Instance.MyPlayer.PropsCards.TryGetValue(m_CardDefine.Name, out MyPropsCard);
                    CardInfoView.Refresh(MyPropsCard);
                }
                break;

            case UICardCarryBag.ECardCarryModel.ccmRoom:
                UIViewManager.ShowView("UIBagView");
                break;
        }
    }
}
