/*
 * Lists the player's pending family invitations. Opening builds one pooled UIFamilyInviteItem per
 * MyPlayer.FamilyJoinInvites entry and subscribes to FamilyManager's accept and reject events, and
 * closing removes those handlers. Each event hides the Waiting that the item started and shows the
 * error hint. On success the list is rebuilt, and an accept also closes the view.
 */
using UnityEngine;
using Common;
using AppCore;
using Models;

public class UIFamilyInvitedView : UIBaseView
{
    public static string VIEW_NAME = "UIFamilyInvitedView";
    public GameObject m_ItemRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Refresh();
        Singleton<FamilyManager>.Instance.OnAcceptJoinInvite += OnAcceptJoinInvite;
        Singleton<FamilyManager>.Instance.OnRejectJoinInvite += OnRejectJoinInvite;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        Singleton<FamilyManager>.Instance.OnAcceptJoinInvite -= OnAcceptJoinInvite;
        Singleton<FamilyManager>.Instance.OnRejectJoinInvite -= OnRejectJoinInvite;
    }

    void OnAcceptJoinInvite(FamilyManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == (int)ErrorCode.Success)
        {
            Refresh();
            Close();
        }
    }

    void OnRejectJoinInvite(FamilyManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == (int)ErrorCode.Success)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        // Every existing row goes back to the pool first, and the loop ends only once Free has
        // taken the child off m_ItemRoot.
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
        foreach (var iter in Singleton<PlayerManager>.Instance.MyPlayer.FamilyJoinInvites)
        {
            UIFamilyInviteItem item = AppCore.Common.GameObjectPool.Allocate(UIFamilyInviteItem.RES_NAME).GetComponent<UIFamilyInviteItem>();
            item.gameObject.SetActive(true);
            item.Refresh(iter.Value);
            item.transform.SetParent(m_ItemRoot.transform);
            // SetParent keeps world values by default, so local scale and position are reset
            // afterwards to place the row under the root.
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
    }
}
