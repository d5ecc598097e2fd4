/*
 * One grid cell of the card list. Refresh draws name, icon, worn marker, fragment progress, lock
 * state and upgrade arrow for a PropsCard, and OnClick opens UICardInfoView on that card. The
 * static CanUp holds the upgrade rule shared by this cell, the info view and the panel's sorting.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UICardItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Card/PFBCardItem";
    public Text m_labName;
    public Image m_imgIcon;
    public Text m_labLevel;
    public Text m_labCount;
    public Image m_imagLock;
    public Image m_imgWear;
    public UnityEngine.U2D.SpriteAtlas m_SA;
    public Slider m_sldCount;
    public Image m_imgMask;
    public PropsCard m_Card;
    public Image m_imgFillBar;
    public Sprite[] m_sprFillBars;
    public Image m_imgArrowUp;
    public void Refresh(PropsCard Card)
    {
        m_Card = Card;
        m_labName.GetComponent<UICardName>().Refresh(Card.Define);
        m_imgIcon.sprite = m_SA.GetSprite(m_Card.Define.Icon);
        Player player = PlayerManager.Instance.MyPlayer;
        bool IsWear = player.IsWearedPropsCard(m_Card.DefineName, player.CurrentPropsCardSuitIndex);
        Misc.SetActive(m_imgWear.gameObject, IsWear);

        var LevelItem = m_Card.LevelItem;
        m_labCount.text = $"{m_Card.FragmentCount.ToString()}/{LevelItem.UpFragmentCount.ToString()}";
        m_sldCount.value = (float)m_Card.FragmentCount / LevelItem.UpFragmentCount;
        // The mask covers cards the player does not own.
        Misc.SetActive(m_imgMask, !m_Card.IsOwned);
        
        var unlocked = PlayerManager.Instance.MyPlayer.IsUnlockedPropsCard(m_Card.DefineName);

        // An owned card shows "Level:n". Level 0 shows the in-collection label and the slider,
        // unless the card is locked; then the slider is hidden and the label names the score or
        // division tier that unlocks it.
        if (Card.Level > 0)
        {
            m_labLevel.text = $"{Language.Level}:{Card.Level.ToString()}";
            Misc.SetActive(m_imagLock.gameObject, false);
            Misc.SetActive(m_sldCount.gameObject, true);
        }
        else
        {
            m_labLevel.text = Language.InCollection;
            Misc.SetActive(m_sldCount.gameObject, unlocked);
            Misc.SetActive(m_imagLock.gameObject, !unlocked);
            if(!unlocked)
            {
                if (m_Card.Define.UnlockedScore > 0)
                {
                    m_labLevel.text = ScoreManager.Instance.GetItem(m_Card.Define.UnlockedScore).Name;
                }
                else
                {
                    m_labLevel.text =  DivisionManager.Instance.GetItem(m_Card.Define.UnlockedDivisionExp).Name;
                }
            }
        }
        var canUp = CanUp(m_Card);
        Misc.SetActive(m_imgArrowUp.gameObject, canUp);
        if (CanUp(m_Card))
        {
            m_imgFillBar.sprite = m_sprFillBars[0];
        }
        else
        {
            m_imgFillBar.sprite = m_sprFillBars[1];
        }
    }

    /// <summary>
    /// True only when all four hold: the player can pay UpPrice in UpCurrencyType, the card is
    /// unlocked, Level is below MaxLevel and FragmentCount reaches UpFragmentCount. Example: 10 of
    /// 10 fragments at level 2 of 5 with enough currency gives true; at level 5 of 5 it gives
    /// false.
    /// </summary>
    public static bool CanUp(PropsCard Card)
    {
        var haveMoney = PlayerCurrencyHelper.CheckCurrencyEnough(PlayerManager.Instance.MyPlayer, Card.LevelItem.UpCurrencyType, Card.LevelItem.UpPrice) == (int)ErrorCode.Success;
        var unlock = PlayerManager.Instance.MyPlayer.IsUnlockedPropsCard(Card.DefineName);

        if (haveMoney && unlock && Card.Level < Card.Define.MaxLevel && Card.FragmentCount >= Card.LevelItem.UpFragmentCount)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the card stored by the last Refresh.
    /// </summary>
    public void OnClick()
    {
        var view = UIViewManager.ShowView(UICardInfoView.VIEW_NAME) as UICardInfoView;
        view.Refresh(m_Card);
    }
}
