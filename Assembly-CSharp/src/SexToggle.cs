/*
 * When m_bIsSelf is set, binds a Toggle to the local player's sex. A SexObserver calls Refresh on
 * changes, Awake and OnEnable push the current value, and OnDisable stops observing.
 */
using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class SexToggle : MonoBehaviour
{
    [SerializeField]
    private Toggle m_Toggle;

    [SerializeField]
    private SexObserver _Observer;
    public bool m_bIsSelf = false;

    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(PlayerManager.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }

    public void Refresh(Sex S)
    {
        // The toggle is on only for Sex.Male. Any other value turns it off.
        m_Toggle.isOn = S == Sex.Male;
    }

    void Awake()
    {
        // Replaces any serialized Toggle with the one on this GameObject, so one must be present
        // there.
        m_Toggle = GetComponent<Toggle>();
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            Refresh(PlayerManager.Instance.MyPlayer.Sex);
        }
    }

    void OnEnable()
    {
        if (m_bIsSelf)
        {
            // The current value is read before observing resumes, because changes made while
            // disabled were not seen.
            Refresh(PlayerManager.Instance.MyPlayer.Sex);
            _Observer.StartObserve(PlayerManager.Instance.MyPlayer);
        }
    }

    void OnDisable()
    {
        if (m_bIsSelf)
        {
            _Observer.StopObserve();
        }
    }
}
