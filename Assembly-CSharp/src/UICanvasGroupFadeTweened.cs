/*
 * Fades the alpha of a CanvasGroup, so everything under it fades together; with initData the alpha
 * first snaps to the start value. The group is taken from this object when not assigned, and Reset
 * adds one if none exists.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("Tweened/UICanvasGroupFadeTweened", 10)]
public class UICanvasGroupFadeTweened : UIBaseFadeTweened
{
    [SerializeField] private CanvasGroup _canvasGroup;

    protected override Tweener DoStartFade(bool initData, float startAlpha, float endAlpha, float duration)
    {
        if (initData)
        {
            _canvasGroup.alpha = startAlpha;
        }
        return _canvasGroup.DOFade(endAlpha, duration);
    }

    protected override void Awake()
    {
        base.Awake();
        _canvasGroup = _canvasGroup ?? GetComponent<CanvasGroup>();
    }

    public override GameObject TweenedObj => _canvasGroup.gameObject;

    protected override void Reset()
    {
        base.Reset();
        _canvasGroup = GetComponent<CanvasGroup>();
        if (_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }
}
