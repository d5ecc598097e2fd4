/*
 * Polls the local player on a timer and enables this object's Image only while the player has at
 * least one family join invite. Start creates the timer once and hooks app exit. The timer is
 * destroyed at exit or in OnDestroy, whichever comes first; OnDestroy checks for null so it never
 * destroys it twice.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIFamilyInvitedHint : MonoBehaviour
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
            App.Instance.OnBeforeExit += OnBeforeExit;
        }                
    }

    private void OnBeforeExit(App obj)
    {
        // The timer is destroyed at app exit or in OnDestroy, whichever comes first.
        m_Timer.Destroy();
        m_Timer = null;
    }

    private void OnDestroy()
    {
        App.Instance.OnBeforeExit -= OnBeforeExit;
        if (m_Timer != null)
        {
            OnBeforeExit(App.Instance);
        }
    }

    private void OnTick(ITimer obj)
    {
        var Player = PlayerManager.Instance.MyPlayer;
        // With no player loaded, the image keeps its current state.
        if (Player == null)
        {
            return;
        }
        // Needs an Image on the same GameObject; it is fetched again on every tick.
        GetComponent<Image>().enabled = Player.FamilyJoinInvites.Count > 0;
    }
}
