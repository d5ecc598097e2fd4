/*
 * Shows the activities that are currently open as a row of toggles and, for the selected one,
 * fills either a special panel with an image that can open another view, or a normal panel listing
 * that activity's missions. Opening the view subscribes to the mission-award event and builds the
 * activity list. Closing it unsubscribes and unloads the "active" bundle. RefreshActive rebuilds
 * the activity rows from pooled objects and turns the first one on. OnClickActive fills the
 * panels, and RefreshMission rebuilds the mission rows, again after a successful award claim, for
 * whichever toggle is on at that moment.
 */
using DG.Tweening;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIActiveView : UIBaseView
{
    public const string VIEW_NAME = "UIActiveView";

    private const string ACTIVE_ITEM_RES_NAME = "Views/Active/PFBActiveMissionItem";
    private const string SPRITE_ATLAS = "SpriteAtlas/Active";
    private const string BUNDLE_ACTIVE = "active";

    public GameObject m_ActiveRoot;
    public GameObject m_pnlNormal;
    public GameObject m_pnlSpecial;

    public Image m_imgTitle;
    public Image m_imgSpecial;
    public GameObject m_MissionRoot;
    public Text m_labTitle;
    public Text m_labTime;
    public Text m_labRule;

    public UIParticleMask m_Mask;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        // Must be paired with the removal in DoCloseStart, or a closed view would keep receiving
        // award results.
        MissionManager.Instance.OnTakeMissionAward += this.OnTakeMissionAward;

        RefreshActive();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();

        MissionManager.Instance.OnTakeMissionAward -= this.OnTakeMissionAward;

        // The bundle is unloaded on every close, so whatever it supplies is loaded again on the
        // next open.
        ResourceLoader.Instance.UnloadBundleAndAllLoadedObjects(BUNDLE_ACTIVE);
    }

    void OnTakeMissionAward(MissionManager arg1, int Code, MissionDefine define)
    {
        // The waiting indicator is hidden whatever the result, but the mission list is rebuilt
        // only on success; with no toggle on, nothing is rebuilt.
        Waiting.Hide();
        if (Code == (int)ErrorCode.Success)
        {
            UIActiveItem ActiveItem = GetCurActiveItem();

            if (ActiveItem != null)
            {
                RefreshMission(ActiveItem);
            }
        }
    }

    void RefreshActive()
    {
        // Always takes child 0, so the loop ends only because each freed object leaves
        // m_ActiveRoot.
        while (m_ActiveRoot.transform.childCount > 0)
        {
            var child = m_ActiveRoot.transform.GetChild(0);
            var item = child.gameObject.GetComponent<UIActiveItem>();
            item.OnClick -= OnClickActive;
            item.Clear();
            GameObjectPool.Free(child.gameObject);
        }

        var Activitys = ListPool<ActivityDefine>.Instance.Rent();
        Singleton<DefineManager>.Instance.ForeachDefines<ActivityDefine>(Define =>
        {
            // Closed activities are skipped; guest-only ones are kept only for guest accounts.
            if (Define.InOpenTimeRange())
            {
                // 仅游客可见的活动
                if (Define.IsOnlyGuset)
                {
                    // 当前账号为游客，或者属于三方平台的游客用户
                    if (Singleton<PlatformManager>.Instance.CurrentPlatform.IsThirdGuest || Singleton<AuthController>.Instance.IsGuest)
                    {
                        Activitys.Add(Define);
                    }
                }
                else
                {
                    Activitys.Add(Define);
                }
            }

            return true;
        });

        // Ascending by Order, e.g. Orders 3, 1, 2 become 1, 2, 3; List.Sort is not stable, so
        // equal Orders may come out in any order.
        Activitys.Sort((x, y) => x.Order.CompareTo(y.Order));

        for (int i = 0; i < Activitys.Count; i++)
        {
            var Activity = Activitys[i];
            var item = GameObjectPool.Allocate(UIActiveItem.RES_NAME).GetComponent<UIActiveItem>();
            item.gameObject.SetActive(true);
            item.Refresh(Activity);
            // SetParent appends the row as the last child, so child order matches the sorted list.
            item.transform.SetParent(m_ActiveRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            // Sharing the root's ToggleGroup lets only one activity be on at a time.
            item.m_Toggle.group = m_ActiveRoot.GetComponent<ToggleGroup>();

            // Pooled rows may still be on from earlier use, so every row starts off and only the
            // first is turned on below.
            item.m_Toggle.isOn = false;
            item.OnClick += OnClickActive;
        }

        if (Activitys.Count > 0)
        {
            // Child 0 is the activity with the lowest Order, because the old rows were all removed
            // first.
            m_ActiveRoot.transform.GetChild(0).gameObject.GetComponent<UIActiveItem>().m_Toggle.isOn = true;
        }

        ListPool<ActivityDefine>.Instance.Return(Activitys);
    }

    /// <summary>
    /// Returns the first row whose toggle is on, or null when none is, e.g. when there are no open
    /// activities.
    /// </summary>
    UIActiveItem GetCurActiveItem()
    {
        for (int i = 0; i < m_ActiveRoot.transform.childCount; i++)
        {
            var child = m_ActiveRoot.transform.GetChild(i);
            var item = child.gameObject.GetComponent<UIActiveItem>();
            if (item.m_Toggle.isOn)
            {
                return item;
            }
        }

        return null;
    }

    public void OnClickActive(UIActiveItem Item)
    {
        m_pnlNormal.SetActive(!Item.m_Define.IsSpecial);
        m_pnlSpecial.SetActive(Item.m_Define.IsSpecial);

        m_labRule.text = Item.m_Define.Rules;

        m_labTitle.text = Item.m_Define.Description;
        m_labTime.text = Item.m_Define.OpenDescription;

        // Special activities only get their image; the mission list is rebuilt only for normal
        // ones.
        if (Item.m_Define.IsSpecial)
        {
            m_imgSpecial.sprite = SpriteAtlasHelper.GetSprite(SPRITE_ATLAS, Item.m_Define.Image);
        }
        else
        {
            m_imgTitle.sprite = SpriteAtlasHelper.GetSprite(SPRITE_ATLAS, Item.m_Define.Image);
            RefreshMission(Item);
        }
    }

    private void RefreshMission(UIActiveItem Item)
    {
        while (m_MissionRoot.transform.childCount > 0)
        {
            GameObjectPool.Free(m_MissionRoot.transform.GetChild(0).gameObject);
        }

        var Missions = ListPool<MissionRecord>.Instance.Rent();

        // Keeps the player's records that belong to this activity by name and are not Locked.
        foreach (var Record in Singleton<PlayerManager>.Instance.MyPlayer.MissionRecords.Values)
        {
            if (Record.Define.Activity == Item.m_Define.Name && Record.State != MissionState.Locked)
            {
                Missions.Add(Record);
            }
        }

        // Sorts by State descending (y compared to x), then EntityType ascending, then Order
        // ascending.
        Missions.Sort((x, y) =>
        {
            int result = y.State.CompareTo(x.State);
            if (result != 0) return result;

            result = x.Define.EntityType.CompareTo(y.Define.EntityType);
            if (result != 0) return result;

            result = x.Define.Order.CompareTo(y.Define.Order);
            return result;
        });

        for (int i = 0; i < Missions.Count; i++)
        {
            var Record = Missions[i];
            var item = GameObjectPool.Allocate(ACTIVE_ITEM_RES_NAME).GetComponent<UIMissionItem>();
            item.gameObject.SetActive(true);
            item.Refresh(Record);
            item.transform.SetParent(m_MissionRoot.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        // Walks the sorted records, moving Taken rows to the end and Unlocked rows to the front;
        // because each later Unlocked row is put in front of the earlier ones, sorted Unlocked A,
        // B end up as B, A. Rows are matched by record reference.
        for (int i = 0; i < Missions.Count; i++)
        {
            var Record = Missions[i];
            for (int index = 0; index < m_MissionRoot.transform.childCount; index++)
            {
                var item = m_MissionRoot.transform.GetChild(index).GetComponent<UIMissionItem>();
                if (item.m_Record == Record)
                {
                    if (item.m_Record.State == MissionState.Taken)
                    {
                        item.transform.SetAsLastSibling();
                    }
                    if (item.m_Record.State == MissionState.Unlocked)
                    {
                        item.transform.SetAsFirstSibling();
                    }
                }
            }
        }

        ListPool<MissionRecord>.Instance.Return(Missions);

        // Called once the rows are in their final order.
        m_Mask.Change();
    }

    public void OnClickSpecialItem()
    {
        var Item = GetCurActiveItem();

        // Acts only for special activities that name a target view, passing JumpParam to that view
        // if it opened.
        if (Item.m_Define.IsSpecial && !string.IsNullOrEmpty(Item.m_Define.JumpView))
        {
            Debug.Log(Item.m_Define.JumpView);
            var View = UIViewManager.ShowView(Item.m_Define.JumpView);
            if (View != null)
            {
                View.CustomAction(Item.m_Define.JumpParam);
            }
        }
    }
}
