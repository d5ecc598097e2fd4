/*
 * Lists the head frames that are earned through likes. Each time the view opens, RefreshUI returns
 * the existing rows to the pool. It then spawns a UILikeAwardItem under m_ItemRoot for every
 * HeadFrameDefine with a positive LikeCount, in the order ForeachDefines supplies them.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

using AppCore;

/// <summary>
/// 点赞奖励头像
/// </summary>
public class UILikeHeadFrameView : UIBaseView
{
    public static string VIEW_NAME = "UILikeHeadFrameView";

    public GameObject m_ItemRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        RefreshUI();
    }

    public void RefreshUI()
    {
        // The loop relies on Free moving the first child out of m_ItemRoot; otherwise childCount
        // never drops.
        while (m_ItemRoot.transform.childCount > 0) { AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject); }

        Singleton<DefineManager>.Instance.ForeachDefines<HeadFrameDefine>((define) =>
        {
            // Frames with a like count of zero or less are not like rewards and get no row.
            if (define.LikeCount > 0)
            {

                var go = AppCore.Common.GameObjectPool.Allocate(UILikeAwardItem.RES_PATH, null).GetComponent<UILikeAwardItem>();
                // Refreshed before being parented, so the row already shows its data when it
                // becomes active.
                go.Refresh(define);
                go.transform.SetParent(m_ItemRoot.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                Misc.SetActive(go, true);
            }
            return true;
        });
    }
}
