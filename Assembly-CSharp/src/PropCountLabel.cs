/*
 * Shows how many of one prop, named by m_PropDefineName, the local player holds, and opens that
 * prop's buy view on click. OnEnable fills the label through GetCount, which also subscribes three
 * handlers to the player's PropsRecords. Those handlers keep the label current as records are
 * added, changed or removed. OnDisable unsubscribes them.
 */
using UnityEngine;
using AppCore;
using Models;
using Common;
using UnityEngine.UI;

public class PropCountLabel : MonoBehaviour {

    public string m_PropDefineName;
    public Text m_labCount;

    public int GetCount()
    {
        // OnEnable is the only caller shown, so these subscriptions pair with the removals in
        // OnDisable.
        PlayerManager.Instance.MyPlayer.PropsRecords.OnAdd += OnPropsAdd;
        PlayerManager.Instance.MyPlayer.PropsRecords.OnItemChanged += OnItemChange;
        PlayerManager.Instance.MyPlayer.PropsRecords.OnRemove += OnRemove;

        var prop = PlayerManager.Instance.MyPlayer.GetPropsRecord(m_PropDefineName);
        if(prop!=null)
            return prop.Count;

        // A player with no record for this prop reads as 0.
        return 0;
       
    }
    void Awake()
    {
    }

    void OnEnable()
    {
        m_labCount.text = GetCount().ToString();
    }

    /// <summary>
    /// Each handler ignores records whose DefineName differs, so one shared event stream can drive
    /// many labels.
    /// </summary>
    void OnPropsAdd(ILongKeySyncDictionary arg1, long arg2, object ItemObject)
    {
        PropsRecord tPropDefine = ItemObject as PropsRecord;
        if(tPropDefine.DefineName==m_PropDefineName)
        {
            m_labCount.text = tPropDefine.Count.ToString();
        }
    }

    void OnItemChange(ILongKeySyncDictionary arg1, object ItemObject)
    {
        PropsRecord tPropDefine = ItemObject as PropsRecord;
        if (tPropDefine.DefineName == m_PropDefineName)
        {
            m_labCount.text = tPropDefine.Count.ToString();
        }
    }

    void OnRemove(ILongKeySyncDictionary arg1, long arg2, object ItemObject)
    {
        PropsRecord tPropDefine = ItemObject as PropsRecord;
        if (tPropDefine.DefineName == m_PropDefineName)
        {
            // The removed record's count is not read; the label is set straight to 0.
            m_labCount.text = "0";
        }
    }

    void OnDisable()
    {
        // Unsubscribing is skipped when there is no local player, because PropsRecords can't be
        // reached.
        if (PlayerManager.Instance.MyPlayer!=null)
        {
            PlayerManager.Instance.MyPlayer.PropsRecords.OnAdd -= OnPropsAdd;
            PlayerManager.Instance.MyPlayer.PropsRecords.OnItemChanged -= OnItemChange;
            PlayerManager.Instance.MyPlayer.PropsRecords.OnRemove -= OnRemove;
        }
    }

    public void OnClickAdd()
    {
        PropsDefine define = DefineManager.Instance.GetDefine<PropsDefine>(m_PropDefineName);
        if (define == null) return;
        Debug.Log(define.BuyView + "----" + define.BuyParam);

        // A view opens only when the define names one, and BuyParam is then handed to that view's
        // CustomAction.
        if (!string.IsNullOrEmpty(define.BuyView)) {

            UIViewManager.ShowView(define.BuyView).CustomAction(define.BuyParam);
            }


    }
}
