/*
 * Runs a per-second countdown that swaps number sprites and plays a sound each second, then raises
 * OnTickEnd and hides itself. StartCount creates a 100 ms system timer on first use. OnTick
 * subtracts the real elapsed time from ms and acts only when the rounded-up second count changes.
 */
using System;
using AppCore.Common;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗倒计时
/// </summary>
public class FightingCountdown : MonoBehaviour
{
    [SerializeField]
    private Image mask;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private AudioClip[] sounds;
    [SerializeField]
    private AudioSource audioSource;
    
    private long ms;
    private int _remainSecs;
    private ITimer timer;
    private DateTime lastTickTime;
    public event Action OnTickEnd;

    public void StartCount(long ms)
    {
        gameObject.SetActive(true);
        if (timer == null)
        {
            timer = TimerFactory.Instance.Create(TimerType.System, "", false);
            timer.OnTick = OnTick;
            timer.Interval = 100;
        }
        int sec = (int)Math.Ceiling(ms / 1000f);
        if (sec >= 0 && sec < sprites.Length)
        {
            image.sprite = sprites[sec];
            image.enabled = true;
        }
        mask.enabled = true;
        this.ms = ms;
        // A sentinel, so the first tick is handled rather than treated as an unchanged second.
        _remainSecs = -256;
        lastTickTime = DateTime.Now;
        timer.Active = true;
    }

    public void Stop()
    {
        // The timer exists only after the first StartCount.
        if (timer != null)
            timer.Active = false;
        image.enabled = false;
        mask.enabled = false;
    }

    public void ShowBlackMask(bool show)
    {
        mask.enabled = show;
    }

    private void OnTick(ITimer timer)
    {
        var now = DateTime.Now;
        // Wall-clock time is used, so late ticks do not slow the countdown.
        ms -= (long)(now - lastTickTime).TotalMilliseconds;
        lastTickTime = now;
        int remainSecs = (int)Math.Ceiling(ms / 1000f);
        if (_remainSecs == remainSecs)
        {
            return;
        }
        _remainSecs = remainSecs;
        // Trace for 3000 ms: the first tick shows sprite 2, at 2000 ms sprite 1, at 1000 ms sprite
        // 0 along with OnTickEnd, and at 0 ms everything hides and the timer stops. The sounds
        // array needs an entry for each index shown.
        int next = remainSecs - 1;
        if (next > 0 && next < sprites.Length)
        {
            image.sprite = sprites[next];
            image.enabled = true;
            audioSource.clip = sounds[next];
            audioSource.volume = CustomConfig.SoundVolume;
            audioSource.Play();
        }
        else if (next == 0)
        {
            image.sprite = sprites[0];
            audioSource.clip = sounds[next];
            audioSource.volume = CustomConfig.SoundVolume;
            audioSource.Play();
            OnTickEnd?.Invoke();
        }
        else
        {
            mask.enabled = false;
            image.enabled = false;
            timer.Active = false;
        }
    }

    private void OnDestroy()
    {
        if (timer != null)
        {
            timer.Destroy();
            timer = null;
        }
    }
}
