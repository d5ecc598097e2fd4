/*
 * Abstract base for components that drive UITweenedCtrler playback: Play forwards the direction
 * and callbacks, and DoPlay is an empty hook for subclasses.
 */
using UnityEngine;
using DG.Tweening;

public abstract class UIBaseTwennedGroupCtrler : GameBehaviour
{
    protected virtual void Play(UITweenedCtrler ctrler, bool forward = true, TweenedAction onStartCallback = null, TweenedAction onCompleteCallback = null)
    {
        ctrler.Play(forward, onStartCallback, onCompleteCallback);
    }

    protected virtual void DoPlay(UITweenedCtrler ctrler)
    {
    }
}
