/*
 * Lights the mail button's hint while the player has unread mail, polling the count on a timer
 * rather than listening for changes. The timer is made once in Start and destroyed on app exit or
 * when this object goes.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UINewMailHint : MonoBehaviour
{
    public int m_TimerInterval;
    private ITimer m_Timer;
    private void Start()
    {
        mailBtnHint.enabled = false;
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
    }

    private void OnDestroy()
    {
        App.Instance.OnBeforeExit -= OnBeforeExit;
        // The exit handler that would destroy the timer is gone with this object, so the timer goes now.
        m_Timer?.Destroy();
    }

    void OnTick(ITimer obj)
    {
        var player = PlayerManager.Instance.MyPlayer;

        // Ticks before the player exists leave the hint as it is.
        if (player == null)
            return;
        
        var unreadCount = player.GetMailCountByState(MailState.Unread);

        mailBtnHint.enabled = unreadCount > 0;
    }
    [SerializeField]
    private Image mailBtnHint;
}
