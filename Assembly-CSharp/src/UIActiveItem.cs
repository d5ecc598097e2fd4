/*
 * Tab entry for one activity. Refresh sets the name, hooks the toggle and starts a repeating timer
 * that checks the player's mission records every m_TimerInterval. The hint shows while any mission
 * of this activity is Finished. Clear removes the listeners and destroys the timer, so it must
 * follow a Refresh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;
using Models;

public class UIActiveItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Active/PFBActiveItem";
    public Text m_labName;
    public Toggle m_Toggle;
    public ActivityDefine m_Define;
    public Image m_imgHint;
    /// <summary>
    /// Timer interval, 2000 by default; its unit is whatever the timer factory uses.
    /// </summary>
    public int m_TimerInterval = 2000;
    private ITimer m_Timer;

    public event System.Action<UIActiveItem> OnClick;

    public void Refresh(ActivityDefine Define)
    {
        m_Define = Define;
        m_labName.text = Define.DisplayName;
        m_Toggle.onValueChanged.AddListener(OnToggleChanged);

        m_imgHint.gameObject.SetActive(false);
        // Created once and kept across later Refresh calls until Clear.
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
        }
        // Checked once right away, so the hint is correct before the first tick.
        OnTick(m_Timer);
    }

    public void Clear()
    {
        m_Toggle.onValueChanged.RemoveAllListeners();
        m_Timer.Destroy();
        m_Timer = null;
    }
    public void OnToggleChanged(bool bValue)
    {
        if (bValue && OnClick != null)
        { OnClick(this); }
    }
    private void OnTick(ITimer obj)
    {
        var records = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.MissionRecords.Values;
        foreach (var item in records)
        {
            if (item.Define.Activity == m_Define.Name)
            {
                if (item.State == MissionState.Finished)
                {
                    // UITableView 如果item有动画会导致 size 不对
                    m_imgHint.gameObject.SetActive(true);              
                    return;
                }
            }
        }
        // UITableView 如果item有动画会导致 size 不对
        m_imgHint.gameObject.SetActive(false);    
    }
}
