/*
 * Shows the name of the DivisionManager entry that matches the local player's DivisionExp. Once
 * SetIsSelf(true) subscribes Refresh, the observer passes value changes to it. Observing starts
 * when the component is enabled and stops when it is disabled.
 */
using Models;
using UnityEngine;

public class DivsionLabel : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text _Label;
    [SerializeField]
    private IntObserver _Observer;

    public bool m_bIsSelf;
    //是否本人
    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }

    void Awake()
    {
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            // Fills the label once at startup from the current value, so a name is shown before
            // any observer event arrives.
            Refresh(Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.DivisionExp);
        }
    }

    void OnEnable()
    {
        _Observer.StartObserve(Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer);
    }

    void OnDisable()
    {
        _Observer.StopObserve();
    }

    public void Refresh(int Value)
    {
        _Label.text = Common.Singleton<DivisionManager>.Instance.GetItem(Value).Name;
    }
};
