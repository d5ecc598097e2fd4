using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 动画组控制器
/// Plays every UIBaseTweened on its own object together, forward (in) or backward (out), and
/// reports one start and one completion for the whole group. Every UIBaseView requires one, and
/// opens and closes through it.
/// With no tween on the object, Play runs onStart and onComplete at once, so a view without
/// animations still opens and closes.
/// </summary>
[DisallowMultipleComponent]
public class UITweenedCtrler : GameBehaviour
{
    /// <summary>
    /// Duration and ease handed to each tween of one direction.
    /// </summary>
    [Serializable]
    public class AimArg
    {
        public float Duration = 0.25f;
        public Ease Ease = Ease.OutCubic;
    }

    [SerializeField] private AimArg _forwardArg = new AimArg { Duration = 0.25f, Ease = Ease.OutCubic };
    [SerializeField] private AimArg _backwardArg = new AimArg { Duration = 0.2f, Ease = Ease.InCubic };

    /// <summary>
    /// Filled in the editor by UpdateComponents; when it is empty at run time the components are
    /// collected on first use.
    /// </summary>
    [SerializeField] private List<UIBaseTweened> _tweeneds = new List<UIBaseTweened>();

    /// <summary>
    /// Counts the plays, so callbacks of a play that a later play interrupted are ignored.
    /// </summary>
    private int _playId;

    public bool IsPlaying { get; private set; }

    /// <summary>
    /// Collects the tween components on this object again (called when one of them is reset in
    /// the editor).
    /// </summary>
    public void UpdateComponents()
    {
        if (_tweeneds == null)
        {
            _tweeneds = new List<UIBaseTweened>();
        }
        _tweeneds.Clear();
        _tweeneds.AddRange(GetComponents<UIBaseTweened>());
    }

    public void Play(bool forward = true, TweenedAction cb = null)
    {
        Play(forward, null, cb);
    }

    /// <summary>
    /// onStart runs once, when the first tween starts; onComplete runs once, after the last tween
    /// completes. A new Play before that interrupts this one: its tweens continue from where they
    /// are and the callbacks of the interrupted play never run.
    /// </summary>
    public void Play(bool forward, TweenedAction onStart, TweenedAction onComplete)
    {
        if (_tweeneds == null || _tweeneds.Count == 0)
        {
            UpdateComponents();
        }

        int playId = ++_playId;

        var tweeneds = new List<UIBaseTweened>(_tweeneds.Count);
        foreach (var tweened in _tweeneds)
        {
            // A destroyed component compares equal to null.
            if (tweened != null)
            {
                tweeneds.Add(tweened);
            }
        }

        if (tweeneds.Count == 0)
        {
            IsPlaying = false;
            onStart?.Invoke();
            onComplete?.Invoke();
            return;
        }

        IsPlaying = true;
        bool started = false;
        int remaining = tweeneds.Count;
        AimArg arg = (forward ? _forwardArg : _backwardArg) ?? new AimArg();

        TweenCallback onTweenStart = () =>
        {
            if (playId != _playId || started)
            {
                return;
            }
            started = true;
            onStart?.Invoke();
        };

        TweenCallback onTweenComplete = () =>
        {
            if (playId != _playId)
            {
                return;
            }
            remaining--;
            if (remaining == 0)
            {
                IsPlaying = false;
                onComplete?.Invoke();
            }
        };

        foreach (var tweened in tweeneds)
        {
            tweened.Play(forward, arg, onTweenStart, onTweenComplete);
        }
    }

    protected override void Reset()
    {
        base.Reset();
        UpdateComponents();
    }
}
