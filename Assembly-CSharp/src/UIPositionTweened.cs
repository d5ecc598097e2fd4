/*
 * Moves a RectTransform's anchored position: forward from the in-start to the in-end point,
 * backward from the out-start to the out-end point, snapping to the start point only when initData
 * is set, so an interrupted tween carries on from where it is.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("Tweened/UIPositionTweened", 10)]
public class UIPositionTweened : UIRectTransformTweened
{
    [SerializeField] private Vector2 _inStartPos;
    [SerializeField] private Vector2 _inEndPos;
    [SerializeField] private Vector2 _outStartPos;
    [SerializeField] private Vector2 _outEndPos;

    protected override Tweener DoStart(bool initData, bool forward, float duration)
    {
        var s = forward ? _inStartPos : _outStartPos;
        var e = forward ? _inEndPos : _outEndPos;

        if (initData)
        {
            _rectTransform.anchoredPosition = s;
        }

        return _rectTransform.DOAnchorPos(e, duration);
    }
}
