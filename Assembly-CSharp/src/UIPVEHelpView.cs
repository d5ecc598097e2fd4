/*
 * The help screen. DoInit allocates one pooled UIPVEHelpItem under m_ItemRoot for each entry in
 * the LineCellFieldGuides.json config. Each open resets the toggles under m_ToggleRoot so that
 * only the first one is on.
 */
using AppCore.Common;
using Common;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIPVEHelpView : UIBaseView {
    public static string VIEW_NAME = "UIPVEHelpView";
    public GameObject m_ToggleRoot;
    public GameObject m_ItemRoot;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        var items = m_ToggleRoot.GetComponentsInChildren<Toggle>();
        for (var i = 0; i < items.Length; i++)
        {
            // Every toggle is turned off first, so only the first is on afterwards; this requires
            // at least one toggle.
            items[i].isOn = false;
        }
        items[0].isOn = true;
    }


    protected override void DoInit()
    {
        base.DoInit();

        var defines = ConfigManager.Instance.Get<LineCellFieldGuide[]>("LineCellFieldGuides.json");

        for (var i = 0; i < defines.Length; i++)
        {
            Debug.Log(UIPVEHelpItem.RES_NAME);
            var item = GameObjectPool.Allocate(UIPVEHelpItem.RES_NAME).GetComponent<UIPVEHelpItem>();

            item.gameObject.SetActive(true);
            item.Refresh(defines[i]);
            item.transform.SetParent(m_ItemRoot.transform);
            item.transform.localScale = Vector3.one;
            // SetParent keeps the world transform, so the local scale and position are reset after
            // parenting.
            item.transform.localPosition = Vector3.zero;
        }
    }
}
