/*
 * Bag window that lists one pooled UIBagItem per player props record and also hosts a card panel.
 * Opening subscribes to add, remove and change events on PropsRecords, and each of them rebuilds
 * the whole list. Closing removes the same handlers and clears the card panel. Display does a full
 * rebuild of both the list and the card panel. An open parameter can pick one of two tabs.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBagView : UIBaseView
{
    public const string VIEW_NAME = "UIBagView";
    public GameObject m_ItemRoot;
    public UICardPanel m_CardPanel;
    [SerializeField]
    private Toggle _propsCard;
    [SerializeField]
    private Toggle _ordinaryProps;
    public GameObject m_togRoot;

    /// <summary>
    /// Only "PropsCard" and "OrdinaryProps" switch a tab; any other string leaves the toggles
    /// untouched.
    /// </summary>
    protected override void DoParseOpenParams(string paramsStr)
    {
        switch (paramsStr)
        {
            case "PropsCard":
                _propsCard.isOn = true;
                break;
            case "OrdinaryProps":
                _ordinaryProps.isOn = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rows carry no handlers here, so they go straight back to the pool. The loop relies on Free
    /// removing each child from m_ItemRoot.
    /// </summary>
    private void RefreshItem()
    {
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }

        // Rows appear in the enumeration order of PropsRecords, with no sorting.
        foreach (var item in Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords)
        {
            UIBagItem temp = AppCore.Common.GameObjectPool.Allocate(UIBagItem.RES_NAME, null, true).GetComponent<UIBagItem>();
            temp.gameObject.SetActive(true);
            temp.Refresh(item.Value);
            // The transform is reset after parenting because SetParent keeps world values and
            // pooled objects may carry old ones.
            temp.transform.SetParent(m_ItemRoot.transform);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnAdd += OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnRemove += OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnItemChanged += OnItemChange;
        m_CardPanel.Init();

        // Every toggle, inactive ones too, is switched off, and then the first is switched on; at
        // least one toggle must exist.
        Toggle[] VTModelToggles = m_togRoot.GetComponentsInChildren<Toggle>(true);
        for (int i = 0; i < VTModelToggles.Length; ++i)
        {
            VTModelToggles[i].isOn = false;
        }
        VTModelToggles[0].isOn = true;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnAdd -= OnAdd;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnRemove -= OnRemove;
        Common.Singleton<PlayerManager>.Instance.MyPlayer.PropsRecords.OnItemChanged -= OnItemChange;
        m_CardPanel.Clear();
    }

    private void OnItemChange(Common.ILongKeySyncDictionary arg1, object arg2)
    {
        this.RefreshItem();
    }

    private void OnRemove(Common.ILongKeySyncDictionary arg1, long arg2, object arg3)
    {
        this.RefreshItem();
    }

    private void OnAdd(Common.ILongKeySyncDictionary arg1, long arg2, object arg3)
    {
        this.RefreshItem();
    }

    public override void Display()
    {
        base.Display();
        this.RefreshItem();
        m_CardPanel.RefreshView();
    }
}
