/*
 * Turns the play direction into one of two Inspector alpha ranges, by default 0 to 1 forward and 1
 * to 0 backward, and passes it to a subclass that builds the actual fade tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIBaseFadeTweened : UIBaseTweened
{
    [SerializeField] private float _inStartAlpha;
    [SerializeField] private float _inEndAlpha = 1;
    [SerializeField] private float _outStartAlpha = 1;
    [SerializeField] private float _outEndAlpha;

    protected abstract Tweener DoStartFade(bool initData, float startAlpha, float endAlpha, float duration);

    protected override Tweener DoStart(bool initData, bool forward, float duration)
    {
        return DoStartFade(initData, forward ? _inStartAlpha : _outStartAlpha, forward ? _inEndAlpha : _outEndAlpha, duration);
    }
}
