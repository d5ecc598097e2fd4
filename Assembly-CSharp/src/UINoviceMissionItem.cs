/*
 * Renders one novice mission row and acts on clicks according to the mission's current state. It
 * follows the same timer pattern as UIMissionItem. A timer made in Start re-renders the stored
 * record on each tick, pauses while the row is disabled, and is destroyed in OnDestroy or before
 * the app exits. Refresh sets name, description, status text, colour and background for Unlocked
 * and Finished records. OnClickTake either opens the view named in the define or sends an award
 * claim.
 */
using System;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UINoviceMissionItem : MonoBehaviour
{
    public Text m_MissionName;
    public Text m_MissionDescription;
    public Text m_MissionState;
    /// <summary>
    ///  完成采集任务时，按钮上的文字颜色
    /// </summary>
    public Color[] m_BtnTextColors;

    public Button m_btnTake;
    public MissionRecord m_Record;

    [SerializeField]
    private Sprite _unlockSp;

    [SerializeField]
    private Sprite _finishSp;

    [SerializeField]
    private Image _missionBgp;


    public int m_TimerInterval = 1000;
    ITimer m_Timer;
    MissionDefine m_MD;

    
    public static string RES_NAME = "Views/Mission/UINoviceMissionItem";

    private void Start()
    {
        if (m_Timer == null)
        {
            // OnEnable runs before the first Start, so the timer starts active here instead.
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            m_Timer.Interval = m_TimerInterval;
            m_Timer.OnTick += OnTick;
            m_Timer.Active = true;

            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }

    private void OnDestroy()
    {
        ClearTimer();
        App.Instance.OnBeforeExit -= OnBeforeExit;
    }

    private void ClearTimer()
    {
        // The null check lets both OnDestroy and OnBeforeExit call this without destroying the
        // timer twice.
        if (m_Timer != null)
        {
            m_Timer.Destroy();
            m_Timer = null;
        }
    }

    void OnBeforeExit(App obj)
    {
        ClearTimer();
    }


    private void OnEnable()
    {
        if (m_Timer != null)
        {
            m_Timer.Active = true;
        }
    }

    private void OnTick(ITimer obj)
    {
        // Refresh reads m_Record.Define directly, so the row needs a record set before the first
        // tick.
        Refresh(m_Record);
    }

    private void OnDisable()
    {
        if (m_Timer != null)
        {
            m_Timer.Active = false;
        }
    }

    public void Refresh(MissionRecord Record)
    {
        m_Record = Record;
        m_MD = m_Record.Define;

        m_MissionName.text = m_MD.DisplayName;
        m_MissionDescription.text = m_MD.Description;

        // Only Unlocked and Finished change anything; other states leave an empty label in black
        // and keep the previous background.
        Color color = Color.black;
        var missionStatusText = string.Empty;
        switch (Record.State)
        {
           
            // Uses colour index 1 here and index 0 for Finished, so m_BtnTextColors needs at least
            // two entries.
            case MissionState.Unlocked:
                missionStatusText = Language.GoToRightNow;
                color = m_BtnTextColors[1];

                _missionBgp.sprite = _unlockSp;
                break;
            case MissionState.Finished:
                missionStatusText = Language.TakeAward;
                color = m_BtnTextColors[0];

                _missionBgp.sprite = _finishSp;
                break;
        }
        m_MissionState.text = missionStatusText;
        m_MissionState.color = color;
    }


    public void OnClickTake()
    {
        // Reads the player's current record rather than m_Record, so the action matches the state
        // at click time.
        var state = PlayerManager.Instance.MyPlayer.MissionRecords[m_MD.Name].State;
       
        switch (state)
        {
            case MissionState.Locked:
                break;
            case MissionState.Unlocked:
                // An empty GoToViewAndParams makes an Unlocked click do nothing.
                if (!string.IsNullOrEmpty(m_MD.GoToViewAndParams))
                {
                    UIViewManager.ShowViewWithParams(m_MD.GoToViewAndParams);
                }
           
                break;
            case MissionState.Finished:
                var errorCode = MissionManager.Instance.TakeMissionAward(m_MD.Name);
                HintUtility.ShowHintAtErrorCode(errorCode);

                // Zero means the request went out, and the waiting indicator stays until an
                // OnTakeMissionAward handler such as UIMissionView's hides it.
                if (errorCode == 0)
                {
                    Waiting.Show();
                }
                break;
            case MissionState.Taken:
                break;
            default:
                // Any state outside the four handled ones throws.
                throw new ArgumentOutOfRangeException();
        }
    }
}
