/*
 * Gives subclasses a RectTransform fetched from this object on first use and cached, and makes
 * this object the one shown and hidden by the base tween logic.
 */
using UnityEngine;

public abstract class UIRectTransformTweened : UIBaseTweened
{
    private RectTransform m_rectTransform;
    protected RectTransform _rectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                m_rectTransform = GetComponent<RectTransform>();
            }
            return m_rectTransform;
        }
    }

    public override GameObject TweenedObj => gameObject;

    /// <summary>
    /// The empty body means the base Awake never runs for these components.
    /// </summary>
    protected override void Awake()
    {
    }

    protected override void Reset()
    {
        m_rectTransform = GetComponent<RectTransform>();
        base.Reset();
    }
}
