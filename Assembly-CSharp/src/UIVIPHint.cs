/*
 * Shows or hides this object's Image on a repeating system timer, depending on whether the local
 * player has a VIP daily or weekly award. The timer is made once in Start. It is destroyed when
 * the app is about to exit or when this object is destroyed.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIVIPHint : MonoBehaviour
{
    public int m_TimerInterval;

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

    private void OnDestroy()
    {
        Singleton<App>.Instance.OnBeforeExit -= OnBeforeExit;
        // The exit handler that would destroy the timer is gone with this object, so the timer goes now.
        m_Timer?.Destroy();
    }

    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
    }

    private void OnTick(ITimer obj)
    {
        Player MyPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
        // Before a player exists the tick does nothing, so the image keeps its current state.
        if (null == MyPlayer)
            return;

        gameObject.GetComponent<Image>().enabled = MyPlayer.HasVipDailyAward || MyPlayer.HasVipWeeklyAward;
    }
}
