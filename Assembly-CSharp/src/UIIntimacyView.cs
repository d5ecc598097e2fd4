/*
 * Shows a friend's intimacy value against a table of intimacy levels. Refresh looks up the level
 * for the friend's value, fills the friend's profile fields, and scales the slider by the last
 * table entry's threshold. It places each level toggle at its own threshold on that scale and
 * turns on the toggle for the friend's current level. The three level-change handlers and Refresh
 * all go through RefreshLevel, which only swaps the title and description text.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 亲密度
/// </summary>
public class UIIntimacyView : UIBaseView
{
    public const string VIEW_NAME = "UIIntimacyView";

    public Text m_labTitle;
    public Text m_labDescript;
    public Toggle[] m_btnLevelItems;
    public Text[] m_labLevelCount;
    public Text m_labCount;
    public Text m_labNickName;
    public SexToggle m_togSex;
    public HeadIcon m_HeadIcon;
    public Text m_labUserId;
    public Slider m_Slider;
    Friend m_Friend;
    protected override void DoCloseStart()
    {
        for (int i = 0; i < m_btnLevelItems.Length; i++)
        {
            m_btnLevelItems[i].isOn = false;
        }
    }

    public void Refresh(Friend FriendItem)
    {
        m_Friend = FriendItem;
        // tmp.Level is used later as an index into m_btnLevelItems, so it must be within that
        // array.
        IntimacyLevelItem tmp = Singleton<IntimacyLevelManager>.Instance.GetItem(m_Friend.Intimacy);
        RefreshLevel(tmp);

        m_labCount.text = m_Friend.Intimacy.ToString();
        m_labNickName.text = m_Friend.Info.NickName;
        m_togSex.Refresh(m_Friend.Info.Sex);
        m_labUserId.text = m_Friend.Info.UserId.ToString();
        m_HeadIcon.Refresh(m_Friend.Info.HeadIcon, m_Friend.Info.HeadFrame);
        // The last table entry is taken as the highest threshold, so the table must be non-empty
        // and ordered with that maximum at the end.
        int maxthreshshold = Singleton<IntimacyLevelManager>.Instance.Table[Singleton<IntimacyLevelManager>.Instance.Table.Length - 1].ThresholdIntimacy;
        // Example: intimacy 150 with a maximum threshold of 300 sets the slider to 0.5.
        m_Slider.value = (float)m_Friend.Intimacy / (float)maxthreshshold;

        // All toggles are cleared first so that only the current level's toggle ends up on.
        for (int i = 0; i < m_btnLevelItems.Length; i++)
        {
            m_btnLevelItems[i].isOn = false;
        }
        // Reads Table[i] for each toggle, so the table needs at least as many entries as there are
        // toggles.
        for (int i = 0; i < m_btnLevelItems.Length; i++)//set position
        {
            IntimacyLevelItem intimacyLevel = Singleton<IntimacyLevelManager>.Instance.Table[i];
            Toggle togLevelItem = m_btnLevelItems[i];

            m_labLevelCount[i].text = intimacyLevel.ThresholdIntimacy.ToString();

            float value = (float)intimacyLevel.ThresholdIntimacy / (float)maxthreshshold;
            togLevelItem.GetComponent<UISilderHandle>().SetValue(value);
        }
        m_btnLevelItems[tmp.Level].isOn = true;
    }

    public void OnClickLevelChange0(bool Value)
    {
        // Only the event for a toggle turning on updates the text; turning off is ignored.
        if (Value)
        {
            RefreshLevel(Singleton<IntimacyLevelManager>.Instance.Table[0]);
        }
    }
    public void OnClickLevelChange1(bool Value)
    {
        if (Value)
        {
            RefreshLevel(Singleton<IntimacyLevelManager>.Instance.Table[1]);
        }
    }
    public void OnClickLevelChange2(bool Value)
    {
        if (Value)
        {
            RefreshLevel(Singleton<IntimacyLevelManager>.Instance.Table[2]);
        }
    }

    public void RefreshLevel(IntimacyLevelItem Item)
    {
        m_labTitle.text = Item.Title;
        m_labDescript.text = Item.Help;
    }
}
