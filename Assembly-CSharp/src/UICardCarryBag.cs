/*
 * Shows the card slots of the player's current card suit and lets the player switch suits with
 * toggles. Refresh records the target card, sets the toggles to match the current suit index and
 * rebuilds one UICardCarryItem per slot of that suit. It passes the mode in m_CardCarryModel and
 * the target card to each item. Init subscribes to the card manager's suit, wear and unwear
 * results and to card changes, and each of these redraws with the stored target; Clear removes the
 * same handlers. A toggle click sends a suit-change request and shows a waiting indicator, which
 * OnSetCurrentSuitIndex hides before it redraws the slots.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

////////////////////////////////////////////////////////////////////////////////
// class UICardCarryBag
//

public class UICardCarryBag : MonoBehaviour
{
    /// <summary>
    /// Decides what tapping a slot item does, as handled in UICardCarryItem.OnClick; in ccmWear,
    /// unlocked slots also play their animation.
    /// </summary>
    public enum ECardCarryModel
    {
        ccmCard,
        ccmWear,
        ccmRoom,
    }

    public Toggle[] m_togSuits;
    public GameObject m_ItemRoot;
    public RectTransform m_BubbleTarget;
    public ECardCarryModel m_CardCarryModel;

    /// <summary>
    /// Set while Refresh changes the toggles' isOn values. The toggle handlers then take those
    /// changes as programmatic and send no suit request.
    /// </summary>
    private bool m_bInit;

    /// <summary>
    /// Target card last given to Refresh, kept so redraws from events keep the same target.
    /// </summary>
    private PropsCard m_TargetCard;

    // Interface
    //------------------------------------

    public void Init()
    {
        PropsCardManager PropsCardManager = Singleton<PropsCardManager>.Instance;
        PropsCardManager.OnSetCurrentSuitIndex += OnSetCurrentSuitIndex;
        PropsCardManager.OnWear += OnWear;
        PropsCardManager.OnUnwear += OnUnwear;

        StrKeySyncDictionary<PropsCard> PropsCards = PlayerManager.Instance.MyPlayer.PropsCards;
        PropsCards.OnItemChanged += OnItemChanged;
    }

    public void Clear()
    {
        PropsCardManager PropsCardManager = Singleton<PropsCardManager>.Instance;
        PropsCardManager.OnSetCurrentSuitIndex -= OnSetCurrentSuitIndex;
        PropsCardManager.OnWear -= OnWear;
        PropsCardManager.OnUnwear -= OnUnwear;

        StrKeySyncDictionary<PropsCard> PropsCards = PlayerManager.Instance.MyPlayer.PropsCards;
        PropsCards.OnItemChanged -= OnItemChanged;
    }

    private void OnItemChanged(IStrKeySyncDictionary arg1, object arg2)
    {
        Refresh(m_TargetCard);
    }

    /// <summary>
    /// Wear and unwear results redraw only on success (error 0); on a failure the shown slots stay
    /// as they are.
    /// </summary>
    private void OnUnwear(PropsCardManager arg1, int Error)
    {
        if (Error == 0)
        {
            Refresh(m_TargetCard);
        }
    }

    private void OnWear(PropsCardManager arg1, int Error)
    {
        if (Error == 0)
        {
            Refresh(m_TargetCard);
        }
    }

    /// <summary>
    /// Hides the waiting indicator shown by a toggle handler, whatever the result, then passes the
    /// error code to the hint. On success only the slot list is rebuilt, because the clicked toggle
    /// already shows the chosen suit.
    /// </summary>
    private void OnSetCurrentSuitIndex(PropsCardManager arg1, int Error)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            RefreshCarryItem(PlayerManager.Instance.MyPlayer.CurrentPropsCardSuitIndex, m_TargetCard);
        }
    }

    /// <summary>
    /// Toggle handlers 1, 2 and 3 request suit index 0, 1 and 2. The returned code goes to the hint
    /// either way, and the waiting indicator is shown only when the request was accepted with 0.
    /// </summary>
    public void OnToggleChange1(bool bValue)
    {
        if (bValue && !m_bInit)
        {
            PropsCardManager PropsCardManager = Singleton<PropsCardManager>.Instance;
            int Error = PropsCardManager.SetCurrentSuitIndex(0);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
    }

    public void OnToggleChange2(bool bValue)
    {
        if (bValue && !m_bInit)
        {
            PropsCardManager PropsCardManager = Singleton<PropsCardManager>.Instance;
            int Error = PropsCardManager.SetCurrentSuitIndex(1);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
    }

    public void OnToggleChange3(bool bValue)
    {
        if (bValue && !m_bInit)
        {
            PropsCardManager PropsCardManager = Singleton<PropsCardManager>.Instance;
            int Error = PropsCardManager.SetCurrentSuitIndex(2);
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
        }
    }

    public void Refresh(PropsCard TargetCard)
    {
        m_TargetCard = TargetCard;
        int CurrentSuitIndex = PlayerManager.Instance.MyPlayer.CurrentPropsCardSuitIndex;

        // For example, with three toggles and suit index 1, the toggles become off, on, off. An
        // index outside the toggles' range leaves all of them off.
        if (m_togSuits.Length > 0)
        {
            m_bInit = true;
            for (int Index = 0; Index < m_togSuits.Length; Index++)
            {
                m_togSuits[Index].isOn = (Index == CurrentSuitIndex);
            }
            m_bInit = false;
        }

        RefreshCarryItem(CurrentSuitIndex, TargetCard);
    }

    // Inner Implement
    //------------------------------------

    private void RefreshCarryItem(int SuitIndex, PropsCard TargetCard)
    {
        // The loop ends only because freeing removes each child from m_ItemRoot.
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        // SuitIndex is used directly as the index into the player's suit list.
        PropsCardSuit CardSuit = PlayerManager.Instance.MyPlayer.PropsCardSuits[SuitIndex];
        // Each slot gets a pooled item. The slot string is looked up as a card define, and the
        // item shows an empty slot when that lookup gives null.
        CardSuit.ForeachSlots((String Slot, int Index)=>
            {
                GameObject Obj = AppCore.Common.GameObjectPool.Allocate(UICardCarryItem.RES_NAME);
                Obj.SetActive(true);
                UICardCarryItem Item = Obj.GetComponent<UICardCarryItem>();
                PropsCardDefine CardDefine = DefineManager.Instance.GetDefine<PropsCardDefine>(Slot);
                Item.Refresh(CardDefine, Index, m_CardCarryModel, TargetCard, m_BubbleTarget);
                Item.transform.SetParent(m_ItemRoot.transform);
                Item.transform.localScale = Vector3.one;
                Item.transform.localPosition = Vector3.zero;
                return true;
            });
    }
}
