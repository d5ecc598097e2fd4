/*
 * Base for UI tween components: Play records the direction and callbacks, asks the subclass for a
 * tween through the abstract DoStart, and hooks the shared start and complete handlers onto it.
 * When the tween starts, the target object is activated and the start callback runs once; on
 * completion the complete callback runs, a backward play deactivates the object, and the stored
 * tween is cleared.
 */
using AppCore;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIBaseTweened : GameBehaviour
{
    [SerializeField] private bool SetGameObjectActive = true;

    private bool _forward;
    private DG.Tweening.Tweener _tweener;
    private TweenCallback _onStart;
    private TweenCallback _onComplete;

    public abstract GameObject TweenedObj { get; }

    public UIBaseTweened Play(bool forward, UITweenedCtrler.AimArg arg, TweenCallback onStart, TweenCallback onComplete)
    {
        _forward = forward;
        _onStart = onStart;
        _onComplete = onComplete;

        if (_tweener == null)
        {
            _tweener = DoStart(true, forward, arg.Duration).SetEase(arg.Ease).OnStart(DoStart).OnComplete(DoComplete);
        }
        else if (_tweener.IsPlaying())
        {
            // Kill(false) stops the running tween without jumping to its end, and initData false
            // lets the new tween continue from the current value, so reversing mid-way has no
            // snap.
            _tweener.Kill(false);
            _tweener = DoStart(false, forward, arg.Duration).SetEase(arg.Ease).OnStart(DoStart).OnComplete(DoComplete);
        }
        else
        {
            _tweener = DoStart(true, forward, arg.Duration).SetEase(arg.Ease).OnStart(DoStart).OnComplete(DoComplete);
        }

        return this;
    }

    protected abstract Tweener DoStart(bool initData, bool forward, float duration);

    protected virtual void DoStart()
    {
        if (SetGameObjectActive)
        {
            TweenedObj.SetActive(true);
        }

        if (_onStart != null)
        {
            _onStart();
            _onStart = null;
        }
    }

    protected virtual void DoComplete()
    {
        if (_onComplete != null)
        {
            _onComplete();
        }

        if (SetGameObjectActive && !_forward)
        {
            TweenedObj.SetActive(false);
        }
        // Clearing the tween sends the next Play down the initData true path.
        _tweener = null;
    }

    protected override void Reset()
    {
        base.Reset();
        UITweenedCtrler c = GetComponent<UITweenedCtrler>();
        if (c != null)
        {
            c.UpdateComponents();
        }
    }
}
