/*
 * Shows or hides this object's Image as a box hint, checked on each timer tick rather than every
 * frame. Start creates the timer once and hooks app exit. Either app exit or OnDestroy tears the
 * timer down. OnDestroy reuses the exit handler, and the null check keeps the timer from being
 * destroyed twice.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIBoxHint : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to the timer's Interval; the unit is whatever that timer uses.
    /// </summary>
    public int m_TimerInterval;
    ITimer m_Timer;
    void Start()
    {
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;

            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    private void OnBeforeExit(App obj)
    {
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

    /// <summary>
    /// Returns early with no player, leaving the Image in its last state; otherwise the Image is
    /// hidden first and only re-enabled by the rules below.
    /// </summary>
    private void OnTick(ITimer obj)
    {
        if(PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }
        Image m_Hint = GetComponent<Image>();

        m_Hint.enabled = false;

        bool bNeedUpdate = false;
        bool bHaveBoxLock = false;
        // The result depends on iteration order. An Unlocked box shows the hint at once. An
        // Unlocking box stops the scan with the hint hidden. Otherwise the hint shows if any
        // Locked box was seen. Example: [Locked, Unlocking] gives hidden; [Locked, Locked] gives
        // shown; [Unlocking, Unlocked] gives hidden, because the scan stops before reaching
        // Unlocked.
        foreach (var item in PlayerManager.Instance.MyPlayer.Boxes)
        {
            if(item.Value.State == BoxState.Unlocked)
            {
                m_Hint.enabled = true;
                return;
            }
            if(item.Value.State == BoxState.Unlocking)
            {
                bNeedUpdate = true;
                break;
            }
            else if(item.Value.State == BoxState.Locked)
            {
                bHaveBoxLock = true;
            }
        }
        if (bNeedUpdate)
        {
            return;
        }

        if (bHaveBoxLock)
        {
            m_Hint.enabled = true;
        }

    }
}
