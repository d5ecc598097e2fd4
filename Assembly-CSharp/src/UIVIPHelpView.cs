/*
 * Fills a help view with one pooled row per entry of the VIP preview table when the view is
 * initialised. Each time the view opens, it switches off every tab toggle and then turns on the
 * first one.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIVIPHelpView";

    public GameObject m_ToggleRoot;

    public GameObject m_ItemRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        // All child toggles are cleared before the first is turned on, so a tab left on from an
        // earlier opening does not stay on. With no toggles under the root, indexing the first one
        // throws.
        var toggles = m_ToggleRoot.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < toggles.Length; i++)
            toggles[i].isOn = false;
        toggles[0].isOn = true;
    }

    protected override void DoInit()
    {
        base.DoInit();

        var items = Singleton<ConfigManager>.Instance.Get<VipUpPreviewItem[]>("VipUpPreviewTable.json");
        for (int i = 0; i < items.Length; i++)
        {
            var go = GameObjectPool.Allocate(UIVIPHelpItem.RES_NAME);
            var gi = go.GetComponent<UIVIPHelpItem>();
            gi.gameObject.SetActive(true);
            // Each row is filled before it is reparented. Scale and position are reset afterwards
            // because SetParent keeps the world transform by default, which would carry over the
            // pooled object's old values.
            gi.Refresh(items[i]);
            gi.transform.SetParent(m_ItemRoot.transform);
            gi.transform.localScale = Vector3.one;
            gi.transform.localPosition = Vector3.zero;
        }
    }
}
