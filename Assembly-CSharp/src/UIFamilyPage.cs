/*
 * Fills the family panel from FamilyManager.MyFamily: the owner-only buttons, name, level and
 * vitality, member count, creation date, avatar row, a pooled list of selectable member items and
 * the VIP award state. Refresh rebuilds all of it, and it runs again after a purchase completes or
 * when the member dictionary adds, removes or changes an entry. Init and Clear attach and detach
 * the shop and leave-family handlers as a pair. OnEnable and OnDisable do the same for the member
 * dictionary, but only when a family exists at that moment. A clicked member item is kept in
 * m_CurFI for the player-space button.
 */
using Models;
using UnityEngine;
using AppCore;
using Common;
using DG.Tweening;
using UnityEngine.UI;

public class UIFamilyPage : MonoBehaviour
{
    public Button m_btnManager;
    public Button m_btnLeaveFamily;

    public Text[] m_labNickNames;
    /// <summary>
    /// Refresh indexes this array and m_labNickNames with one counter, so each needs a slot per
    /// member, and m_Avatars needs at least m_labNickNames.Length entries.
    /// </summary>
    public Avatar[] m_Avatars;

    public Text m_labFamilyName;
    public Text m_labOwnerName;
    public Text m_labLevel;
    public Text m_labCount;
    public Text m_labActive;
    public Image m_imgVip;
    public Text m_labDate;

    public Text m_labSelectNickName;
    public Avatar m_SelectedAvatar;

    //VIP
    public GameObject m_togRoot;
    public GameObject m_MemberRoot;
    /// <summary>
    /// The member item clicked last. Clear and every Refresh reset it to null, and then the space
    /// button opens the local player's space.
    /// </summary>
    private UIFamilyItem m_CurFI;

    public Text m_labVIPTime;
    public Text m_labBtnVip;

    public UIAwardItem m_DayAward;
    public UIAwardItem[] m_WeekAwards;
    public Text m_labBtnDayAward;
    public Text m_labBtnWeekAward;
    public Button m_btnDayAward;
    public Button m_btnWeekAward;

    /// <summary>
    /// Turns every toggle under m_togRoot off and then the first one on, so m_togRoot needs at
    /// least one child. It adds handlers to long-lived singletons, so each Init must be matched by
    /// a Clear.
    /// </summary>
    public void Init()
    {
        // 默认点选成员
        for (int i = 0; i < m_togRoot.transform.childCount; i++)
        {
            Toggle tog = m_togRoot.transform.GetChild(i).GetComponent<Toggle>();
            tog.isOn = false;
        }
        m_togRoot.transform.GetChild(0).GetComponent<Toggle>().isOn = true;

        Singleton<ShopManager>.Instance.OnBuyGoods += OnBuyGoods;
        Singleton<FamilyManager>.Instance.OnLeaveFamily += OnLeaveFamily;
    }

    /// <summary>
    /// Undoes Init's subscriptions and drops the selected member so no freed item is kept.
    /// </summary>
    public void Clear()
    {
        m_CurFI = null;

        Singleton<FamilyManager>.Instance.OnLeaveFamily -= OnLeaveFamily;
        Singleton<ShopManager>.Instance.OnBuyGoods -= OnBuyGoods;
    }

    void OnBuyGoods(ShopManager arg1, int arg2, GoodsDefine arg3)
    {
        Refresh();
    }

    void OnLeaveFamily(FamilyManager arg1, int code)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(code);
    }

    /// <summary>
    /// Looks the member up by key in the family's int-keyed member dictionary. Refresh passes
    /// OwnerId, so the owner's id must be a key there.
    /// </summary>
    private FamilyMember GetMember(int Id)
    {
        return Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers[Id];
    }

    public void Refresh()
    {
        var family = Singleton<FamilyManager>.Instance.MyFamily;
        // With no family the method returns at once, and the previous contents stay on screen.
        if (family == null)
        {
            return;
        }

        // The owner sees the manager button and everyone else the leave button, never both.
        bool isOwner = family.OwnerId == Singleton<PlayerManager>.Instance.MyPlayer.UserId;

        Misc.SetActive(this.m_btnManager.gameObject, isOwner);
        Misc.SetActive(this.m_btnLeaveFamily.gameObject, !isOwner);

        this.m_labFamilyName.text = family.Name;
        this.m_labOwnerName.text = this.GetMember(family.OwnerId).NickName;

        // GetItem maps the family's vitality to a level entry, and the active label shows vitality
        // over that entry's UpVitality: vitality 350 with UpVitality 500 prints 350/500.
        var item = Singleton<FamilyLevelManager>.Instance.GetItem(family.Vitality);
        this.m_labLevel.text = item.Level.ToString();

        this.m_labActive.text = string.Format("{0}/{1}", family.Vitality.ToString(), item.UpVitality);
        // The count is printed over a literal 6, so four members show 4/6.
        this.m_labCount.text = string.Format("{0}/{1}", family.MemberCount, 6);

        var date = UnixTimestamp.ToDateTime(family.CreateTimestamp).ToLocalTime();
        // Year, month and day are printed without zero padding, so a single-digit month or day
        // shows as one digit.
        this.m_labDate.text = string.Format("{0}-{1}-{2}", date.Year, date.Month, date.Day);

        int i = 0;
        // Slots are filled in the dictionary's enumeration order, one slot per member.
        foreach (var member in Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers)
        {
            this.m_labNickNames[i].text = member.Value.NickName;
            this.m_Avatars[i].Refresh(member.Value.Fashion);

            Misc.SetActive(this.m_Avatars[i].gameObject, true);
            ++i;
        }

        // Hides the avatars of the slots after the last member.
        for (; i < this.m_labNickNames.Length; ++i)
        {
            Misc.SetActive(this.m_Avatars[i].gameObject, false);
        }
        #region VIP

        // The selection is dropped because its item is about to go back to the pool.
        this.m_CurFI = null;

        // Empties m_MemberRoot by always taking child 0, so the loop ends only if
        // GameObjectPool.Free takes the object out from under m_MemberRoot. Each item's toggle is
        // switched off and its click handler removed first, so a reused item carries neither into
        // its next use.
        while (this.m_MemberRoot.transform.childCount > 0)
        {
            GameObject go = this.m_MemberRoot.transform.GetChild(0).gameObject;
            Toggle fi_tog = go.GetComponent<Toggle>();
            fi_tog.isOn = false;
            go.GetComponent<UIFamilyItem>().OnClick -= OnClickMemeber;
            AppCore.Common.GameObjectPool.Free(go);

        }
        foreach (var fm in Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers)
        {
            // Each member gets a pooled item, reparented under m_MemberRoot with scale and
            // position reset. The item is also subscribed to OnClickMemeber and joined to the
            // root's ToggleGroup, starting off.
            GameObject FamilyItem = AppCore.Common.GameObjectPool.Allocate(UIFamilyItem.RES_NAME);
            FamilyItem.SetActive(true);
            var ui_item = FamilyItem.GetComponent<UIFamilyItem>();
            ui_item.Refresh(fm.Value);
            ui_item.transform.SetParent(m_MemberRoot.transform);
            ui_item.transform.localScale = Vector3.one;
            ui_item.transform.localPosition = Vector3.zero;
            ui_item.OnClick += OnClickMemeber;


            Toggle fi_tog = FamilyItem.GetComponent<Toggle>();
            fi_tog.group = this.m_MemberRoot.GetComponent<ToggleGroup>();
            fi_tog.isOn = false;
        }

        // The first item is then switched on, so one member shows as selected in the group.
        if (this.m_MemberRoot.transform.childCount > 0)
        {
            GameObject go = this.m_MemberRoot.transform.GetChild(0).gameObject;
            Toggle fi_tog = go.GetComponent<Toggle>();
            fi_tog.isOn = true;
        }

        // With a valid VIP the expiry date and each award's claim state are shown. Otherwise the
        // label tells whether VIP lapsed (an expiry timestamp above 0) or was never bought.
        if (family.IsValidVip)
        {
            var vipDate = UnixTimestamp.ToDateTime(family.VipExpiredTimestamp).ToLocalTime();
            var endDate = string.Format("{0}-{1}-{2}", vipDate.Year, vipDate.Month, vipDate.Day);
            this.m_labVIPTime.text = string.Format(Language.VIPTimeOutDate, endDate);
            this.m_labBtnVip.text = Language.BuyAgainVIP;

            var player = Singleton<PlayerManager>.Instance.MyPlayer;
            // The VIP level is looked up from the local player's VipGrowth, not from a family
            // value.
            var vipLevelItem = Singleton<VipLevelManager>.Instance.GetItem(player.VipGrowth);
            RefreshVIPAward(vipLevelItem.Level);
            if (player.HasVipDailyAward)
            {
                this.m_btnDayAward.interactable = true;
                this.m_labBtnDayAward.text = Language.TakeAward;
            }
            else
            {
                this.m_btnDayAward.interactable = false;
                this.m_labBtnDayAward.text = Language.AwardBeTaked;
            }

            if (player.HasVipWeeklyAward)
            {
                this.m_btnWeekAward.interactable = true;
                this.m_labBtnWeekAward.text = Language.TakeAward;
            }
            else
            {
                this.m_btnWeekAward.interactable = false;
                this.m_labBtnWeekAward.text = Language.AwardBeTaked;
            }
        }
        else
        {
            RefreshVIPAward(0);
            if (family.VipExpiredTimestamp > 0)
            {
                this.m_labVIPTime.text = Language.VIPTimeOut;
            }
            else
            {
                this.m_labVIPTime.text = Language.NotBuyVIP;
            }

            this.m_labBtnVip.text = Language.BuyNowVIP;
            // In this branch only the award labels change, and the buttons keep their current
            // interactable state.
            this.m_labBtnDayAward.text = Language.NotOpenAwardVIP;
            this.m_labBtnWeekAward.text = Language.NotOpenAwardVIP;
        }

        #endregion
    }

    /// <summary>
    /// Called with the player's VIP level, or 0 when the family has no valid VIP.
    /// </summary>
    void RefreshVIPAward(int Level)
    {

    }

    /// <summary>
    /// Stores the clicked item and copies its nickname label and fashion into the selected-member
    /// display.
    /// </summary>
    public void OnClickMemeber(UIFamilyItem FI)
    {
        this.m_CurFI = FI;

        this.m_labSelectNickName.text = FI.m_labNickName.text;
        this.m_SelectedAvatar.Refresh(FI.m_FM.Fashion);
    }

    /// <summary>
    /// Opens the player space view on its home tab for the selected member, or for the local player
    /// when nothing is selected.
    /// </summary>
    public void OnClickPlaySpace()
    {
        if (this.m_CurFI != null)
        {
            var view = UIViewManager.ShowView("UIPlayerSpaceView") as UIPlayerSpaceView;
            view.CustomAction("togHome");
            view.QueryInfo(this.m_CurFI.m_FM.UserId);
        }
        else
        {
            var view = UIViewManager.ShowView("UIPlayerSpaceView") as UIPlayerSpaceView;
            view.CustomAction("togHome");
            view.QueryInfo(PlayerManager.MyUserId);
        }
    }

    /// <summary>
    /// Watches the member dictionary only if a family exists when the page is enabled. A family
    /// that appears while the page stays enabled is not watched until the next enable.
    /// </summary>
    void OnEnable()
    {
        if (Singleton<FamilyManager>.Instance.MyFamily != null)
        {
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnItemChanged += OnItemChanged;
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnAdd += OnAdd;
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnRemove += OnRemove;
        }
    }
    /// <summary>
    /// If MyFamily became null meanwhile, nothing is removed; if it was replaced, the removals
    /// target the new dictionary.
    /// </summary>
    void OnDisable()
    {
        if (Singleton<FamilyManager>.Instance.MyFamily != null)
        {
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnItemChanged -= OnItemChanged;
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnAdd -= OnAdd;
            Singleton<FamilyManager>.Instance.MyFamily.FamilyMembers.OnRemove -= OnRemove;
        }
    }

    /// <summary>
    /// Any member added, removed or changed rebuilds the whole page.
    /// </summary>
    void OnRemove(IIntKeySyncDictionary arg1, int arg2, object arg3)
    {
        Refresh();
    }

    void OnAdd(IIntKeySyncDictionary arg1, int arg2, object arg3)
    {
        Refresh();
    }

    void OnItemChanged(IIntKeySyncDictionary arg1, object arg2)
    {
        Refresh();
    }

    public void OnClickManager()
    {
        UIViewManager.ShowView("UIFamilyManagementView");
    }

    public void OnClickBuyVip()
    {
        var view = UIViewManager.ShowView(UIVIPView.VIEW_NAME);
        view.CustomAction(UIVIPView.PAGE_FAMILY);
    }

    /// <summary>
    /// With valid family VIP this requests the daily award, and the result arrives through
    /// VipManager.OnTakeVipDailyAward, which UIFamilyView handles. Without VIP the player is asked
    /// whether to open the VIP purchase page.
    /// </summary>
    public void OnClickDayAward()
    {
        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        if (Singleton<FamilyManager>.Instance.MyFamily.IsValidVip)
        {
            var Error = Singleton<VipManager>.Instance.TakeVipDailyAward();
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
            return;
        }

        // 没有购买VIP
        ConfirmDialogView.Confirm(Language.NotVIPHint, (ok) =>
        {
            if (ok)
            {
                this.OnClickBuyVip();
            }
        });
    }

    /// <summary>
    /// Same flow as the daily award, but the request and its result event are the weekly ones.
    /// </summary>
    public void OnClickWeekAward()
    {
        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        if (Singleton<FamilyManager>.Instance.MyFamily.IsValidVip)
        {
            var Error = Singleton<VipManager>.Instance.TakeVipWeeklyAward();
            HintUtility.ShowHintAtErrorCode(Error);
            if (Error == 0)
            {
                Waiting.Show();
            }
            return;
        }

        // 没有购买VIP
        ConfirmDialogView.Confirm(Language.NotVIPHint, (ok) =>
        {
            if (ok)
            {
                this.OnClickBuyVip();
            }
        });
    }

    /// <summary>
    /// Asks for confirmation with the given text and only then requests leaving. The result comes
    /// back through FamilyManager.OnLeaveFamily.
    /// </summary>
    void LeaveFamily(string hint)
    {
        ConfirmDialogView.Confirm(hint, (ok) =>
        {
            if (ok)
            {
                var Error = Singleton<FamilyManager>.Instance.LeaveFamily();
                HintUtility.ShowHintAtErrorCode(Error);
                if (Error == 0)
                {
                    Waiting.Show();
                }
            }
        });
    }

    public void OnClickLeaveFamily()
    {
        LeaveFamily(Language.MemberLeaveFamilyHint);
    }

    /// <summary>
    /// The owner uses the same leave request, and only the warning text differs.
    /// </summary>
    public void OnClickDissolveFamily()
    {
        LeaveFamily(Language.OwnerLeaveFamilyHint);
    }

    public void OnClickShare()
    {
        UIViewManager.ShowView("UIFamilyShareView");
    }
}
