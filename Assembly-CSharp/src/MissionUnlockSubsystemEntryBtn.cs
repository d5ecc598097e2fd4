/*
 * Keeps a subsystem entry button in step with a named unlock mission, re-checking on a repeating
 * timer started in Start and destroyed in OnDestroy or before the app exits. Each check first
 * hides the whole object when the switch for switchName is off. Otherwise the mission state picks
 * the look: Locked hides the function button, Unlocked shows it grayed, disabled and locked next
 * to a progress button, and any other state shows it normal and clickable with its never-clicked
 * hint active. OnClickBeforeUnlock opens the unlock progress view for the mission.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 解锁子系统入口
/// </summary>
public class MissionUnlockSubsystemEntryBtn : MonoBehaviour
{
    public int m_TimerInterval = 500;

    public static bool m_Debug = false;

    [SerializeField]
    private SwitchNames switchName;

    [SerializeField]
    private GrayImage _btnImg;

    [SerializeField]
    private Selectable _functionBtn;

    [SerializeField]
    private Selectable _missionProgressBtn;

    [SerializeField]
    private Image _lockImg;

    [SerializeField]
    private NeverClickedHint _neverClickedHint;

    private ITimer m_Timer;

    public string m_MissioName;

    void Start()
    {
        // Both buttons are required; without them no timer starts and the object keeps its scene
        // state.
        if (_functionBtn == null || _missionProgressBtn == null)
        {
            Debug.LogWarning("按钮引用缺失");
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

    /// <summary>
    /// 用于解锁按钮点击
    /// </summary>
    public void OnClickBeforeUnlock()
    {
        if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(m_MissioName, out var missionRecord))
        {
            UISubsystemUnlockProgressView view = UIViewManager.ShowView(nameof(UISubsystemUnlockProgressView)) as UISubsystemUnlockProgressView;
            // ShowView's result is cast with as, so if no view of that type comes back the click
            // has no effect.
            view?.SetMission(missionRecord, false);
        }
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
        bool beDone = SwitchButtonMask.Check(switchName);
        if (!beDone)
        {
            // beDone is false here, so this deactivates this component's own GameObject, not just
            // one button.
            gameObject.SetActive(beDone);
            return;
        }
        if (PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }
        if (PlayerManager.Instance.MyPlayer.MissionRecords.TryGetValue(m_MissioName, out var missionRecord))
        {
            switch (missionRecord.State)
            {
                // 任务的开关没开
                case MissionState.Locked:
                    _functionBtn.gameObject.SetActive(false);
                    break;
                case MissionState.Unlocked:
                    _btnImg.SetGray();
                    _functionBtn.interactable = false;
                    _functionBtn.gameObject.SetActive(true);
                    _missionProgressBtn.gameObject.SetActive(true);
                    // While the mission is Unlocked the hint is disabled and hidden; the default
                    // branch enables it again and lets it re-check.
                    _neverClickedHint.enabled = false;
                    _neverClickedHint.HideHint();
                    _lockImg.enabled = true;
                    break;
                // Every state other than Locked and Unlocked, for example Finished or Taken, shows
                // the subsystem as open.
                default:
                    _btnImg.SetNormal();
                    _functionBtn.interactable = true;
                    _functionBtn.gameObject.SetActive(true);
                    _missionProgressBtn.gameObject.SetActive(false);
                    _neverClickedHint.enabled = true;
                    _neverClickedHint.Check();
                    _lockImg.enabled = false;
                    break;
            }
        }
        else
        {
            // Without a mission record the function button is shown and the progress button is
            // only disabled as a component, while its GameObject stays as it was.
            _functionBtn.gameObject.SetActive(true);
            _missionProgressBtn.enabled = false;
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
