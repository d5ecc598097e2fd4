/*
 * Shows or hides a survey button from the survey link and one mission's state, rechecking on a
 * repeating timer. Start creates the timer once and checks at once. OnDestroy and app exit both
 * release the timer. Clicking records that the survey was read, saves, and opens the link.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Common;
using Models;

public class SurveyButton : MonoBehaviour
{
    [SerializeField]
    private Selectable m_Button;

    [SerializeField]
    private string m_missionName;

    [SerializeField]
    private int m_TimerInterval =500;

    private ITimer m_Timer;

    /// <summary>
    /// Static, so turning it on forces every survey button visible regardless of link or mission.
    /// </summary>
    public static bool m_Debug = false;

    public void OnClickSurvey()
    {
        // The read flag is saved before the browser opens, so it persists even if the app loses
        // focus.
        Singleton<PlayerSettings>.Instance.Settings.ReadSurvey = true;
        Singleton<PlayerSettings>.Instance.Save();

        Application.OpenURL(Singleton<LiveController>.Instance.ClientConfig.SurveyUrl);
    }

    void Start()
    {
        // Without a button there is nothing to toggle, so no timer is created.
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
            // App exit releases the timer early, before this object is destroyed.
            App.Instance.OnBeforeExit += OnBeforeExit;
        }
        // Checks immediately so the button is right before the first tick.
        Check();
    }

    private void OnDestroy()
    {
        ClearTimer();
        // Removing a handler that was never added is harmless, so this holds even when Start
        // returned early.
        App.Instance.OnBeforeExit -= OnBeforeExit;

    }

    private void OnBeforeExit(App obj)
    {
        ClearTimer();
    }

    private void Check()
    {

        if (m_Debug)
        {
            m_Button.gameObject.SetActive(true);
            return;
        }
        // An empty survey link always hides the button.
        if (string.IsNullOrEmpty(LiveController.Instance.ClientConfig.SurveyUrl))
        {
            m_Button.gameObject.SetActive(false);
            return;
        }

        var player = PlayerManager.Instance.MyPlayer;
        // Hidden until the local player exists; the timer keeps retrying.
        if (player == null)
        {
            m_Button.gameObject.SetActive(false);
            return;
        }

        MissionRecord record;
        // A mission with no record counts as allowed; a recorded mission shows the button only
        // when finished, its award taken or not.
        if (player.MissionRecords.TryGetValue(m_missionName, out record))
        {
            if (record.State == MissionState.Finished || record.State == MissionState.Taken)
            {
                m_Button.gameObject.SetActive(true);
                return;
            }
            m_Button.gameObject.SetActive(false);
            return;
        }
        m_Button.gameObject.SetActive(true);
    }

    private void OnTick(ITimer obj)
    {
        Check();
    }

    private void ClearTimer()
    {
        // Clearing the field makes a second call, from exit then destroy, do nothing.
        if (m_Timer != null)
        {
            m_Timer.OnTick -= OnTick;
            m_Timer.Destroy();
            m_Timer = null;
        }
    }
}
