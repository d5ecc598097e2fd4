/*
 * Base for floating views placed relative to a target position that subclasses give through
 * SetTargetPos. Update moves the content every frame only between open start and open completion.
 * Each move sets the content pivot from the sign of the target position. It then places the
 * content _posOffset from the target toward this view's origin, keeping the content's own z.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISuspendView : UIBaseView
{
    [SerializeField]
    private float _posOffset;


    [SerializeField]
    protected RectTransform _contentRectTransform;


    protected Vector3 _targetPos;
    bool _doUpdatePos;
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        _doUpdatePos = true;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        _doUpdatePos = false;
    }

    protected void SetTargetPos(Vector3 pos)
    {
        _targetPos = pos;
    }

    /// <summary>
    /// The pivot follows the target's sign, so a target at (-4, 2) gives pivot (0, 1). Zero counts
    /// as not positive.
    /// </summary>
    protected virtual void SetPivot()
    {
        var posTarget = _targetPos;
        var bubblePivotX = 0;
        var bubblePivotY = 0;
        bubblePivotX = posTarget.x > 0 ? 1 : 0;
        bubblePivotY = posTarget.y > 0 ? 1 : 0;

        _contentRectTransform.pivot = new Vector2(bubblePivotX, bubblePivotY);

    }

    private void SetPosition()
    {
        SetPivot();
        var posPoint = base.transform.position;
        var posTarget = _targetPos;
        Vector3 normalDir = (posPoint - posTarget).normalized;
        Vector3 pos = posTarget + normalDir * _posOffset;
        _contentRectTransform.position = new Vector3(pos.x, pos.y, _contentRectTransform.position.z);
    }

    void Update()
    {
        if (_doUpdatePos)
        {
            SetPosition();
        }
    }
}
