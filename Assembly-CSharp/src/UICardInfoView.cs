/*
 * Shows the detail panel for one props card, taken from the sorted card list, and keeps it current
 * while the view is open. DoOpenStart subscribes to card-manager and player-card events and rents
 * the list from UICardPanel.GetCardList. DoCloseStart removes the same handlers, stops the video
 * and returns the list to ListPool. Refresh must set a card before the video, arrow, use or
 * upgrade handlers run, because each of them reads m_Card. Upgrade, wear and unwear results arrive
 * later through the manager events, which hide the waiting indicator, show the error hint and
 * redraw the current card.
 */
using AppCore;
using Common;
using Live;
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class UICardInfoView : UIBaseView
{
    /// <summary>
    /// Matches by DefineName rather than by reference, so a card is still found after m_List has
    /// been rebuilt with new objects; returns -1 when no entry matches.
    /// </summary>
    private int GetIndexInList(PropsCard Card)
    {
        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].DefineName == Card.DefineName)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Steps back with wraparound: with 5 cards and the current card at 0, the index becomes -1 and
    /// wraps to 4. A card not found (-1) becomes -2 and also lands on the last card.
    /// </summary>
    public void OnClickLeft()
    {
        int Index = GetIndexInList(m_Card);
        Index--;
        if (Index < 0)
        {
            Index = m_List.Count - 1;
        }
        Refresh(m_List[Index]);
    }
    /// <summary>
    /// Steps forward with wraparound: with 5 cards at index 4 the index becomes 5 and wraps to 0. A
    /// card not found (-1) becomes 0, so the first card is shown.
    /// </summary>
    public void OnClickRight()
    {
        int Index = GetIndexInList(m_Card);
        Index++;
        if (Index > m_List.Count - 1)
        {
            Index = 0;
        }
        Refresh(m_List[Index]);
    }
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Each subscription here is removed in DoCloseStart; a handler left attached would keep
        // redrawing this view after it closes.
        PropsCardManager.Instance.OnUpLevel += OnUpLevel;
        PropsCardManager.Instance.OnWear += OnWear;
        PropsCardManager.Instance.OnUnwear += OnUnwear;
        PlayerManager.Instance.MyPlayer.PropsCards.OnItemChanged += OnItemChanged;
        // Prepare is asynchronous, so playback starts from this callback once loading finishes
        // rather than right after Prepare.
        m_VP.prepareCompleted += M_VP_prepareCompleted;

        // The list is rented from ListPool and is returned in DoCloseStart.
        m_List = UICardPanel.GetCardList();
    }

    private void M_VP_prepareCompleted(VideoPlayer source)
    {
        source.Play();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        // Reads m_Card, so Refresh must already have set a card when the open completes.
        PlayCardVideo();
        m_togPlay.isOn = true;
    }
    /// <summary>
    /// Toggle handler: true restarts the card's video from its URL, and false stops playback and
    /// clears the clip.
    /// </summary>
    public void OnPlayerChange(bool bPlay)
    {
        if (bPlay)
        {
            Debug.Log(m_Card.Define.Video);
            PlayCardVideo();
        }
        else
        {
            m_VP.Stop();
            m_VP.clip = null;
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        PropsCardManager.Instance.OnUpLevel -= OnUpLevel;
        PropsCardManager.Instance.OnWear -= OnWear;
        PropsCardManager.Instance.OnUnwear -= OnUnwear;
        PlayerManager.Instance.MyPlayer.PropsCards.OnItemChanged -= OnItemChanged;
        m_VP.prepareCompleted -= M_VP_prepareCompleted;
        m_VP.Stop();
        m_VP.clip = null;
        // After this returns the list to the pool, m_List still refers to it, so the list must not
        // be used again until the view reopens and rents a new one.
        ListPool<PropsCard>.Instance.Return(m_List);
    }

    private void OnItemChanged(IStrKeySyncDictionary arg1, System.Object arg2)
    {
        // Skips the rebuild until a card has been shown, because Refresh needs one.
        if (m_Card != null)
        {
            // Rebuilds the list so that arrow navigation sees the changed card set, then redraws
            // the same card by its DefineName.
            m_List = UICardPanel.GetCardList();
            Refresh(m_Card);
        }
    }

    public override void OnChangedToTop()
    {
        base.OnChangedToTop();
        // Turning each guide step off and on again runs its OnDisable and OnEnable, which restarts
        // the step whenever this view returns to the top.
        foreach (var guide in GetComponentsInChildren<UIGuideStep>())
        {
            var com = (Behaviour)guide;
            com.enabled = false;
            com.enabled = true;
        }
    }

    /// <summary>
    /// Stops any current playback, then points the player at the configured base URL joined with
    /// the card's video name. M_VP_prepareCompleted starts playing once Prepare finishes.
    /// </summary>
    void PlayCardVideo()
    {
        m_VP.Stop();
        m_VP.source = VideoSource.Url;
        m_VP.url = LiveController.Instance.ClientConfig.VideoUrl + m_Card.Define.Video;
        m_VP.Prepare();
    }
    /// <summary>
    /// Redraws whatever the error code is; ShowHintAtErrorCode reports the outcome.
    /// </summary>
    void OnUnwear(PropsCardManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        Refresh(m_Card);
    }

    void OnWear(PropsCardManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        // Closes the slot-picking view that OnClickUse opened.
        UIViewManager.HidView(UICardWearView.VIEW_NAME);
        Refresh(m_Card);
    }
    void OnUpLevel(PropsCardManager arg1, int Error, PropsCardDefine Card)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        // On a nonzero error only the hint and the hidden waiting indicator remain. On success,
        // level 1 means the card was just obtained, so the hint reads Get plus Success; any higher
        // level reads Upgrade plus Success.
        if (Error == 0)
        {
            if (m_Card.Level == 1)
            {
                HintUtility.ShowHint($"{Language.Get}{Language.Success}");
            }
            else
            {
                HintUtility.ShowHint($"{Language.Upgrade}{Language.Success}");
            }
            UISound.GetInstance().PlayOneShot(m_Clip);
            Refresh(m_Card);
        }
    }
    /// <summary>
    /// m_Card is the card on show; m_SuitIndex is copied from the player's current suit on every
    /// Refresh and used by OnClickUse.
    /// </summary>
    PropsCard m_Card;
    int m_SuitIndex;
    int m_Index;
    List<PropsCard> m_List;

    /// <summary>
    /// Level 0 means not yet owned and is shown as 1, so an unowned card with MaxLevel 5 reads
    /// "1/5". The same value drives the max-level checks.
    /// </summary>
    private int GetLevel()
    {
        if (m_Card.Level == 0)
        {
            return 1;
        }
        return m_Card.Level;
    }

    /// <summary>
    /// Redraws every widget for the card and stores it in m_Card, which all the other handlers
    /// read.
    /// </summary>
    public void Refresh(PropsCard Card)
    {
        m_Card = Card;
        m_SuitIndex = PlayerManager.Instance.MyPlayer.CurrentPropsCardSuitIndex;
        m_labName.GetComponent<UICardName>().Refresh(m_Card.Define);
        m_imgIcon.sprite = m_SA.GetSprite(m_Card.Define.Icon);
        m_labDesc.text = m_Card.Define.Description;
        m_labLevel.text = $"{GetLevel().ToString()}/{m_Card.Define.MaxLevel.ToString()}";
        var unlocked = PlayerManager.Instance.MyPlayer.IsUnlockedPropsCard(m_Card.DefineName);
        // CanUp requires enough currency, an unlocked card, a level below max and enough
        // fragments. It picks the up arrow and fill-bar sprite 0 when true, sprite 1 otherwise.
        var canUp = UICardItem.CanUp(Card);

        Misc.SetActive(m_imgUp.gameObject, canUp);

        if (canUp)
        {
            m_imgFillBar.sprite = m_spUseBtnSprites[0];
        }
        else
        {
            m_imgFillBar.sprite = m_spUseBtnSprites[1];
        }
        Misc.SetActive(m_labLock.gameObject, !unlocked);

        // The lock text names a score tier when UnlockedScore is above 0, otherwise the division
        // tier for UnlockedDivisionExp.
        if (m_Card.Define.UnlockedScore > 0)
        {
            m_labLock.text = string.Format(Language.ScoreUnlock, ScoreManager.Instance.GetItem(m_Card.Define.UnlockedScore).Name);
        }
        else
        {
            m_labLock.text = string.Format(Language.DivUnlock, DivisionManager.Instance.GetItem(m_Card.Define.UnlockedDivisionExp).Name);
        }


        var LevelItem = m_Card.LevelItem;
        Misc.SetActive(m_btnUp.gameObject, unlocked && GetLevel() < m_Card.Define.MaxLevel);
        // Reads Get when fragments fall short, because OnClickUp then opens the slot-card view
        // instead of upgrading. An unowned card with enough fragments is relabelled Compose
        // further down.
        if (m_Card.FragmentCount < LevelItem.UpFragmentCount)
        {
            m_labUp.text = Language.Get;
        }
        else
        {
            m_labUp.text = Language.Upgrade;
        }

        // Only owned cards show the use button. Its label and sprite depend on whether the card is
        // worn in the current suit.
        if (m_Card.IsOwned)
        {
            Misc.SetActive(m_btnUse.gameObject, true);
            if (PlayerManager.Instance.MyPlayer.IsWearedPropsCard(m_Card.Define.Name, m_SuitIndex))
            {
                m_labUse.text = Language.TakeOff;
                m_btnUse.GetComponent<Image>().sprite = m_spUseBtnSprites[0];
            }
            else
            {
                m_labUse.text = Language.Use;
                m_btnUse.GetComponent<Image>().sprite = m_spUseBtnSprites[1];
            }
        }
        else
        {
            Misc.SetActive(m_btnUse.gameObject, false);
            if (m_Card.FragmentCount >= LevelItem.UpFragmentCount)
            {
                m_labUp.text = Language.Compose;
            }
        }

        m_labCount.text = $"{m_Card.FragmentCount.ToString()}/{LevelItem.UpFragmentCount.ToString()}";
        // Float division: 3 of 10 fragments gives 0.3, and 12 of 10 gives 1.2, which the Slider
        // clamps to its maximum.
        m_sldCount.value = (float)m_Card.FragmentCount / LevelItem.UpFragmentCount;

        m_labUpMoneyCount.text = LevelItem.UpPrice.ToString();
        m_imgUpMoneyIcon.SetType(LevelItem.UpCurrencyType);

        // At max level the upgrade price icon and amount are hidden.
        var notMax = GetLevel() < m_Card.Define.MaxLevel;

        Misc.SetActive(m_imgUpMoneyIcon.gameObject, notMax);
        Misc.SetActive(m_labUpMoneyCount.transform.parent.gameObject, notMax);

        if (m_Card.SkillDefine == null)
        {
            Debug.Log("SkillDefine is null:" + m_Card.Define.DisplayName);
        }
        // Uses the normal colour; OnPreviewDown shows the same rows in m_colPreview.
        SetSkillData(m_Card.SkillDefine, m_colNormal);
    }
    public void OnClickAdd()
    {
        UIViewManager.ShowView(UISlotCardView.VIEW_NAME);
    }
    /// <summary>
    /// A worn card is unworn directly and the result arrives through OnUnwear. Otherwise the wear
    /// view opens and its carry bag receives this card so a slot can be chosen.
    /// </summary>
    public void OnClickUse()
    {
        if (PlayerManager.Instance.MyPlayer.IsWearedPropsCard(m_Card.Define.Name, m_SuitIndex))
        {
            PropsCardManager.Instance.Unwear(m_Card.DefineName, m_SuitIndex);
        }
        else
        {
            var bag = (UIViewManager.ShowView(UICardWearView.VIEW_NAME) as UICardWearView).m_CarryBag;
            bag.Refresh(m_Card);
        }
    }
    public void OnClickUp()
    {
        var LevelItem = m_Card.LevelItem;
        // Too few fragments opens the slot-card view. Otherwise an upgrade is requested, and on
        // Success the waiting indicator shows until OnUpLevel hides it.
        if (m_Card.FragmentCount < LevelItem.UpFragmentCount)
        {
            UIViewManager.ShowView(UISlotCardView.VIEW_NAME);
        }
        else
        {
            int Error = PropsCardManager.Instance.UpLevel(m_Card.DefineName);

            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == (int)ErrorCode.Success)
            {
                Waiting.Show();
            }
        }

    }
    public const string VIEW_NAME = "UICardInfoView";
    public Text m_labName;
    public Image m_imgIcon;
    public UnityEngine.U2D.SpriteAtlas m_SA;
    public Text m_labLevel;
    public Text m_labCount;
    public Slider m_sldCount;
    public Text m_labDesc;
    public CurrencyIcon m_imgUpMoneyIcon;
    public Text m_labUpMoneyCount;
    public Text m_labPreview;
    public Text m_labUse;
    public Text m_labCD;
    public Text m_pairCount;
    public Text m_labUseTimes;
    public Text m_labEffectTime;
    public Text m_labCostMoney;
    public Button m_btnUse;
    public Button m_btnUp;
    public Text m_labUp;
    public Button m_btnAdd;
    public UnityEngine.Sprite[] m_spUseBtnSprites;
    public Text m_labLock;
    public Color m_colPreview;
    public Color m_colNormal;
    public UnityEngine.Video.VideoPlayer m_VP;
    public Toggle m_togPlay;
    public Sprite[] m_spFillBars;
    public Image m_imgFillBar;
    public Image m_imgUp;
    public AudioClip m_Clip;
    /// <summary>
    /// Each of the four rows is hidden when its description is null or empty; text and colour are
    /// set either way.
    /// </summary>
    void SetSkillData(PropsSkillDefine SkillDefine, Color C)
    {
        bool flag;
        flag = !string.IsNullOrEmpty(SkillDefine.CDTimeDescription);
        m_labCD.transform.parent.gameObject.SetActive(flag);
        m_labCD.text = SkillDefine.CDTimeDescription;
        m_labCD.color = C;

        flag = !string.IsNullOrEmpty(SkillDefine.MaxFireCountDescription);
        m_labUseTimes.transform.parent.gameObject.SetActive(flag);
        m_labUseTimes.text = SkillDefine.MaxFireCountDescription;
        m_labUseTimes.color = C;

        flag = !string.IsNullOrEmpty(SkillDefine.DurationDescription);
        m_labEffectTime.transform.parent.gameObject.SetActive(flag);
        m_labEffectTime.text = SkillDefine.DurationDescription;
        m_labEffectTime.color = C;

        flag = !string.IsNullOrEmpty(SkillDefine.CellPairCountDescription);
        m_pairCount.transform.parent.gameObject.SetActive(flag);
        m_pairCount.text = SkillDefine.CellPairCountDescription;
        m_pairCount.color = C;
    }
    /// <summary>
    /// While pressed, shows the skill data at MaxLevel in the preview colour; OnPrevieUp restores
    /// the current level through a full Refresh.
    /// </summary>
    public void OnPreviewDown()
    {
        var SkillDefine = m_Card.Define.GetPropsSkillDefineByLevel(m_Card.Define.MaxLevel);
        SetSkillData(SkillDefine, m_colPreview);
    }
    public void OnPrevieUp()
    {
        Refresh(m_Card);
    }
}
