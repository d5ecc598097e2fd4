/*
 * Polls on a Unity timer, created once in Start with m_TimerInterval as its interval, and enables
 * the hint image only while the user is signed in as a guest.
 */
using AppCore;
using AppCore.Common;
using Common;
using UnityEngine;

public class UISettingHint : MonoBehaviour
{
    public UnityEngine.UI.Image m_imgHint;
    public int m_TimerInterval;
    private ITimer m_Timer = null;

    private void Start()
    {
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            m_Timer.OnTick += OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;

            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    void OnBeforeExit(App obj)
    {
        // The timer is destroyed before the app exits, or in OnDestroy if that comes first.
        m_Timer.Destroy();
        m_Timer = null;
    }

    private void OnDestroy()
    {
        App.Instance.OnBeforeExit -= OnBeforeExit;
        // A null timer means OnBeforeExit already ran, so the timer is not destroyed twice.
        if (m_Timer != null)
        {
            OnBeforeExit(App.Instance);
        }
    }

    private void OnTick(ITimer timer)
    {
        this.m_imgHint.enabled = AppCore.Controllers.AuthController.Instance.IsGuest;
    }
}
