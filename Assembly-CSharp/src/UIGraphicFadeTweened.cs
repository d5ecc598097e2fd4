/*
 * Fades the alpha of a single Graphic's color toward the end value, first setting the start alpha
 * when initData is set; the Graphic is taken from this object when not assigned.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Tweened/UIGraphicFadeTweened", 10)]
public class UIGraphicFadeTweened : UIBaseFadeTweened
{
    [SerializeField] private Graphic _graphic;

    protected override Tweener DoStartFade(bool initData, float startAlpha, float endAlpha, float duration)
    {
        if (initData)
        {
            // Color is a struct, so the alpha is changed on a copy that is then written back.
            Color c = _graphic.color;
            c.a = startAlpha;
            _graphic.color = c;
        }
        return _graphic.DOFade(endAlpha, duration);
    }

    protected override void Awake()
    {
        base.Awake();
        _graphic = _graphic ?? GetComponent<Graphic>();
    }

    public override GameObject TweenedObj => _graphic.gameObject;

    protected override void Reset()
    {
        base.Reset();
        _graphic = GetComponent<Graphic>();
    }
}
