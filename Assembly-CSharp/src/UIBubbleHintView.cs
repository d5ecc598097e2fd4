/*
 * Shows a hint bubble that points at a target RectTransform. ShowBubbleHint opens the view, and
 * SetData stores the target and text and turns on tracking. While tracking is on, Update
 * repositions the pointer and bubble every frame and closes the view on a left mouse press. An
 * optional timer also closes the view. Closing stops tracking and destroys the timer, and
 * RefreshPos runs once more when opening completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBubbleHintView : UIBaseView
{
    public const string VIEW_NAME = "UIBubbleHintView";

    [SerializeField]
    private RectTransform _PointTransform;

    [SerializeField]
    private RectTransform _BubbleTransform;

    [SerializeField]
    private Text _guideText;

    [SerializeField]
    private float _bubbleOffset;

    [SerializeField]
    private float _navOffset;

    private RectTransform _Target;

    private Common.ITimer m_Timer;

    private bool _bActive = false;

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        _bActive = false;
        if (m_Timer != null)
        {
            m_Timer.Destroy();
            m_Timer = null;
        }
    }
    /// <summary>
    /// The timer is created on the first call and reused afterwards, so a later call only changes
    /// its interval and reactivates it.
    /// </summary>
    public void StartTimer(int Interval)
    {
        if (m_Timer == null)
        {
            m_Timer = Common.TimerFactory.Instance.Create(Common.TimerType.Unity, "", false);
            m_Timer.OnTick = OnTick;
        }

        m_Timer.Interval = (long)Interval;
        m_Timer.Active = true;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        RefreshPos();
    }

    private void OnTick(Common.ITimer obj)
    {
        Close();
    }

    /// <summary>
    /// Puts the pointer _navOffset from the target, along the direction from the target to this
    /// view's origin, and turns it toward the bubble. The bubble is then moved a further
    /// _bubbleOffset along the same direction. The bubble's pivot follows the sign of the target's
    /// world position: a target at x=3, y=-2 gives pivot (1, 0). _Target must already be set by
    /// SetData.
    /// </summary>
    public void RefreshPos()
    {
        var posPoint = base.transform.position;
        Vector3 postDelta = _PointTransform.localPosition;
        Vector3 normalDir = (posPoint - _Target.position).normalized;

        var posTarget = _Target.gameObject.transform.position;

        var bubblePivotX = 0f;
        var bubblePivotY = 0f;
        bubblePivotX = posTarget.x > 0 ? 1 : 0;
        bubblePivotY = posTarget.y > 0 ? 1 : 0;

        _BubbleTransform.pivot = new Vector2(bubblePivotX, bubblePivotY);

        _PointTransform.position = _Target.gameObject.transform.position + normalDir * _navOffset;
        _PointTransform.LookAt2D(_BubbleTransform.position);

        _BubbleTransform.position = _PointTransform.position + normalDir * _bubbleOffset;
    }

    public static void ShowBubbleHint(RectTransform Target, string HintText, int AutoCloseInterval = 0)
    {
        var BubbleView = UIViewManager.ShowView(VIEW_NAME) as UIBubbleHintView;
        BubbleView.SetData(Target, HintText);

        // With zero or a negative interval no timer starts, and the hint stays until a click or an
        // explicit Close.
        if (AutoCloseInterval > 0)
        {
            // 自动关闭
            // 由于有手势点击，传入的target有可能是UI元素所以不能使用协程来实现。
            BubbleView.StartTimer(AutoCloseInterval);
        }

    }

    public void SetData(RectTransform Target, string HintText)
    {
        _guideText.text = HintText;
        _Target = Target;
        _bActive = true;
    }

    protected override void DoInit()
    {
        base.DoInit();
    }

    private void Update()
    {
        if (_bActive)
        {
            RefreshPos();

            // Any left mouse press closes the hint, including one on the target itself.
            if (Input.GetMouseButtonDown(0))
            {
                Close();
            }
        }
    }
}
