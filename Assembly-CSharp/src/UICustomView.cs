/*
 * Container view with two child roots: the currently opened sub-view is reparented under
 * CurrentRoot, and a previous or closed sub-view goes back under EnableRoot. Roots not assigned in
 * the inspector are looked up by child name in Start and activated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面基类
/// 1.界面打开或关闭时，可以指定动作
/// 2.管理打开状态
/// 3.管理动画组
/// </summary>
public class UICustomView : UIBaseView
{
    [SerializeField]
    protected Transform m_EnableRoot;
    [SerializeField]
    protected Transform m_CurrentRoot;

    Transform m_Current;

    protected override void Start()
    {
        base.Start();

        if (m_EnableRoot == null)
        {
            m_EnableRoot = transform.Find("EnableRoot");
        }

        if (m_EnableRoot != null)
        {
            m_EnableRoot.gameObject.SetActive(true);
        }

        if (m_CurrentRoot == null)
        {
            m_CurrentRoot = transform.Find("CurrentRoot");
        }

        if (m_CurrentRoot != null)
        {
            m_CurrentRoot.gameObject.SetActive(true);
        }
    }

    protected virtual void OpenView(UIBaseView view)
    {
        OpenView(view, null, null);
    }

    /// <summary>
    /// The previous current view is moved out before the new one opens. Passing true for
    /// worldPositionStays keeps on-screen positions while reparenting.
    /// </summary>
    protected virtual void OpenView(UIBaseView view, TweenedAction onStart, TweenedAction onComplete)
    {
        if (m_Current != null)
        {
            m_Current.SetParent(m_EnableRoot, true);
        }

        view.Open(onStart, onComplete);
        view.transform.SetParent(m_CurrentRoot, true);

        m_Current = view.transform;
    }

    protected virtual void CloseView(UIBaseView view)
    {
        CloseView(view, null, null);
    }

    protected virtual void CloseView(UIBaseView view, TweenedAction onStart, TweenedAction onComplete)
    {
        if (m_Current == view.transform)
        {
            m_Current = null;
        }

        // The move back to EnableRoot only happens once the close completes. If the view is
        // already hidden, Close returns early, and neither the move nor onComplete runs.
        view.Close(onStart, delegate
        {
            view.transform.SetParent(m_EnableRoot, true);
            onComplete?.Invoke();
        });
    }
}
