/*
 * Effect overlay opened through Show, which stores a callback and a close delay. When opening
 * completes, the view runs the callback. For a positive delay it then closes itself after that
 * many seconds via Invoke.
 */
using UnityEngine;

public class UIEffectSceneView : UIBaseView
{
    /// <summary>
    /// With the default of -1, the view stays open until Hide is called.
    /// </summary>
    public static void Show(System.Action OpenedAction, float CloseAfterSecond = -1f)
    {
        var sceneCanvas = UIViewManager.ShowView(VIEW_NAME) as UIEffectSceneView;
        sceneCanvas.m_OpenedAction = OpenedAction;
        sceneCanvas.m_Second = CloseAfterSecond;
    }

    public static void Hide()
    {
        UIViewManager.HidView(VIEW_NAME);
    }

    public float m_Second = 1;

    public const string VIEW_NAME = "UIEffectSceneView";

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        if (m_OpenedAction != null)
        {
            m_OpenedAction();
        }

        if (m_Second > 0)
        {
            Invoke("Close", m_Second);
        }
    }

    private System.Action m_OpenedAction;
}
