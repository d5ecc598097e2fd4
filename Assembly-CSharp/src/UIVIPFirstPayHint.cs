/*
 * Polls on a repeating timer to show or hide this object's Image as a first-purchase reminder.
 * Start creates the timer once and registers an exit handler that destroys it. OnDestroy removes
 * that handler and destroys the timer. Each tick shows the image only during the first-pay period
 * before the player has opened the first-pay view, and hides it once that view has been opened.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPFirstPayHint : MonoBehaviour
{
    /// <summary>
    /// Tick interval in milliseconds.
    /// </summary>
    public int m_TimerInterval = 2000;
    ITimer m_Timer;

    void Start()
    {
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            // Plain assignment, so this handler replaces any others on the new timer.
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

    private void OnTick(ITimer obj)
    {
        // Skips ticks until a player exists, since the check needs the player's id.
        if (PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }

        var image = GetComponent<Image>();
        var hasOpened = OpenManager.HasOpened(PlayerManager.Instance.MyPlayer.UserId, UIFirstPayView.VIEW_NAME);
        if (hasOpened)
        {
            image.enabled = false;
        }

        // Outside the first-pay period, a view that was never opened leaves the image as it
        // already was.
        if (Main.InVIPFirstPayDay() && !hasOpened)
        {
            image.enabled = true;
        }
    }

}
