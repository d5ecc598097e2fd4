/*
 * Polls on a repeating timer to show or hide a button according to the player's progress in one
 * named mission. Start creates the timer with m_TimerInterval and checks once right away; the
 * timer is destroyed in OnDestroy or just before the app exits. The button is shown when guides
 * can be skipped, when the mission is finished or taken, or when the player has no record of that
 * name, and hidden otherwise.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MissionButtonSwitch : MonoBehaviour
{
    public int m_TimerInterval = 500;

    public static bool m_Debug = false;

    private ITimer m_Timer;

    public Selectable m_Button;
    public string m_MissioName;

    void Start()
    {
        // Without a button there is nothing to toggle, so no timer is created and Check, which
        // uses m_Button without a null test, is not reached.
        if (m_Button == null)
        {
            return;
        }
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            m_Timer.OnTick += OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            App.Instance.OnBeforeExit += OnBeforeExit;
        }
        Check();
    }
    private void OnDestroy()
    {
        ClearTimer();
        App.Instance.OnBeforeExit -= OnBeforeExit;
    }
    private void OnBeforeExit(App obj)
    {
        ClearTimer();
    }

    void Check()
    {
        // 调试不执行任务
        if (m_Debug)
        {
            return;
        }
        // With no player yet, the button keeps its current state until a later tick finds one.
        if (PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }
        // 检查有没有跳过任务
        if (GuideManager.Instance.CanSkipGuide())
        {
            m_Button.gameObject.SetActive(true);
            return;
        }
        if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(m_MissioName, out var missionRecord))
        {
            if (missionRecord.State == MissionState.Finished || missionRecord.State == MissionState.Taken)
            {
                m_Button.gameObject.SetActive(true);
            }
            else
            {
                m_Button.gameObject.SetActive(false);
            }
        }
        else
        {
            m_Button.gameObject.SetActive(true);
        }
    }

    private void OnTick(ITimer obj)
    {
        Check();
    }

    private void ClearTimer()
    {
        if (m_Timer != null)
        {
            m_Timer.OnTick -= OnTick;
            m_Timer.Destroy();
            m_Timer = null;
        }
    }
}
