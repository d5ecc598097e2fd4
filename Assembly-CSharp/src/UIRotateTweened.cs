/*
 * Two tweened components that drive a RectTransform, one rotating it and one scaling it. DoStart
 * picks the in pair when forward and the out pair otherwise. It snaps to the start value when
 * initData is set, then returns a DOTween tween towards the target over duration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[AddComponentMenu("Tweened/UIRotateTweened", 10)]
public class UIRotateTweened : UIRectTransformTweened
{
    [SerializeField]
    private Vector3 _inStartAngles;
    [SerializeField]
    private Vector3 _inEndAngles;
    [SerializeField]
    private Vector3 _outStartAngles;
    [SerializeField]
    private Vector3 _outEndAngles;


    protected override Tweener DoStart(bool initData, bool forward, float duration)
    {
 
        Vector3 start  = forward ? _inStartAngles : _outStartAngles;
        Vector3 target = forward ? _inEndAngles : _outEndAngles;
        if (initData)
        {
            _rectTransform.localEulerAngles = start;
        }
        // Without initData the rotation starts from the current angles instead of the configured
        // start.
        return _rectTransform.DORotate(target, duration);
    }
}


[AddComponentMenu("Tweened/UIScaleTweened", 10)]
public class UIScaleTweened : UIRectTransformTweened
{
    [SerializeField]
    private Vector2 _inStartScale   = new Vector2(0.75f, 0.75f);
    [SerializeField]
    private Vector2 _inEndScale     = Vector2.one;
    [SerializeField]
    private Vector2 _outStartScale  = Vector2.one;
    [SerializeField]
    private Vector2 _outEndScale    = new Vector2(0.75f, 0.75f);


    protected override Tweener DoStart(bool initData, bool forward, float duration)
    {
        Vector2 start   = forward ? _inStartScale : _outStartScale;
        Vector2 target  = forward ? _inEndScale : _outEndScale;
        
        if (initData)
        {
            _rectTransform.localScale = start;
        }

        // Z scale is fixed at 1; by default the in tween grows from 0.75 to 1 and the out tween
        // shrinks back to 0.75.
        return _rectTransform.DOScale(new Vector3(target.x, target.y, 1), duration);
    }
}
