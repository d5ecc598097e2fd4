/*
 * Keeps a hint image visible only while the player's ReadSurvey setting is false, rechecking on a
 * repeating timer that Start creates and that is destroyed at app exit or on destroy.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class SurveyHint : MonoBehaviour
{
    [SerializeField] Image _HintImg;
    [SerializeField] int _TimerInterval;

    ITimer m_Timer;
    void Start()
    {
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = _TimerInterval;
            m_Timer.Immediately = true;
            m_Timer.Active = true;
            
            AppCore.App.Instance.OnBeforeExit += OnBeforeExit;
        }
       
    }

    void OnDestroy()
    {
        AppCore.App instance = AppCore.App.Instance;
        instance.OnBeforeExit -= OnBeforeExit;
        // Skips cleanup when the exit handler already ran and nulled the timer, so Destroy is not
        // called twice.
        if (m_Timer != null)
        {
            OnBeforeExit(instance);
        }
    }

    void OnBeforeExit(AppCore.App obj)
    {
        m_Timer.OnTick -= OnTick;
        m_Timer.Destroy();
        m_Timer = null;
    }

    void OnTick(ITimer obj)
    {
        _HintImg.enabled = !PlayerSettings.Instance.Settings.ReadSurvey;
    }
}
