/*
 * Shows a floating tooltip for props. ShowText opens the shared view by name and sets its target
 * position and text, and Hide closes that view. SetPivot picks the content's horizontal pivot from
 * the target's x so that the box sits on one side of the target.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道具描述提示
/// </summary>
public class UIPropsSuspendIntroduceView : UISuspendView {
    public const string VIEW_NAME = "UIPropsSuspendIntroduceView";

    [SerializeField]
    private Text _text;

    public static void ShowText(Vector3 position, string text)
    {
        var view = UIViewManager.ShowView(VIEW_NAME) as UIPropsSuspendIntroduceView;
        if(view != null)
            view.SetText(position, text);
    }

    public static void Hide()
    {
        UIViewManager.HidView(VIEW_NAME);
    }

    public void SetText(Vector3 targetPos, string text) {

        SetTargetPos(targetPos);
        _text.text = text;
    }

    protected override void SetPivot()
    {
        // For example, x = 120 gives pivot (1, 0.5), so the content lies left of the target; x = 0
        // or less gives (0, 0.5), so it lies to the right.
        var index = _targetPos.x > 0 ? 1 : 0;
        _contentRectTransform.pivot = new Vector2(index, 0.5f);
    }
}
