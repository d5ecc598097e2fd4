/*
 * Shows this object's Image only while the player has a Chase free draw that is not on cooldown,
 * checked on a system timer instead of every frame.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UISlotFreeHint : MonoBehaviour
{
    public int m_TimerInterval;

    private ITimer m_Timer;
    void Start()
    {
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.System);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            // The timer is destroyed on app exit or when this object is destroyed, whichever comes
            // first.
            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    /// <summary>
    /// Shared teardown for app exit and OnDestroy; nulling the timer keeps it from being destroyed
    /// twice.
    /// </summary>
    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
        m_Timer = null;
    }

    private void OnDestroy()
    {
        // Unsubscribing first keeps the exit event from reaching a destroyed object.
        App.Instance.OnBeforeExit -= OnBeforeExit;
        if (m_Timer != null)
        {
            OnBeforeExit(App.Instance);
        }
    }

    void OnTick(ITimer obj)
    {
        var player = PlayerManager.Instance.MyPlayer;
        // With no player yet, the image keeps whatever state it had.
        if(player==null)
        {
            return;
        }

        Image image = GetComponent<Image>();
        image.enabled = false;

        if (player.ChaseFreeDrawTimes > 0 && !player.InChaseFreeDrawCd)
        {
            image.enabled = true;
            return;
        }
    }
}
