/*
 * Shows a timed effect: Init creates a timer whose tick hides the object, Show activates it and
 * restarts the timer with the caller's interval, and Hide stops the timer and hides it early. Init
 * must run first, as every other method uses _timer.
 */
using Common;
using UnityEngine;

// 获取道具启示特效

public class LastStandGetPropsEffect : MonoBehaviour
{
    private ITimer _timer;
    
    
    public void Init()
    {
        _timer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
        _timer.OnTick += OnTick;
        _timer.Interval = 1;
        
        gameObject.SetActive(false);
    }

    public void UnInit()
    {
        gameObject.SetActive(false);
        _timer.OnTick -= OnTick;
        _timer.Destroy();
    }

    public void Show(long interval)
    {
        gameObject.SetActive(true);
        _timer.Restart(interval);
    }

    public void Hide()
    {
        _timer.Active = false;
        gameObject.SetActive(false);
    }

    private void OnTick(ITimer timer)
    {
        gameObject.SetActive(false);
    }
}
