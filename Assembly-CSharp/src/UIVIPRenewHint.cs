/*
 * Shows a renew reminder image on a repeating system timer. The image is hidden once the player
 * has opened the renew view, and shown on renew days until then. The timer is created once in
 * Start and destroyed on app exit or when this object is destroyed.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPRenewHint : MonoBehaviour
{
    /// <summary>
    /// Defaults to a tick period of 2000, in the timer's units; a value set in the inspector
    /// replaces it.
    /// </summary>
    public int m_TimerInterval = 2000;

    private ITimer m_Timer;

    void Start()
    {
        if (null == m_Timer)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.System, "", false);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            Singleton<App>.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
    }

    private void OnDestroy()
    {
        Singleton<App>.Instance.OnBeforeExit -= OnBeforeExit;
        // The exit handler that would destroy the timer is gone with this object, so the timer goes now.
        m_Timer?.Destroy();
    }

    private void OnTick(ITimer obj)
    {
        if (null == Singleton<PlayerManager>.Instance.MyPlayer)
            return;

        Image img = GetComponent<Image>();
        bool _bForbidden = OpenManager.HasOpened(Singleton<PlayerManager>.Instance.MyPlayer.UserId, UIVIPRenewView.VIEW_NAME);
        // These two checks only switch the image when they apply. Outside renew days, before the
        // view has been opened, the image keeps whatever state it already has.
        if (_bForbidden)
        {
            img.enabled = false;
        }
        if ((Main.InVIPRenewDay(Main.VIPRenewType.vrtBoth)) && (!_bForbidden))
        {
            img.enabled = true;
        }
    }
}
