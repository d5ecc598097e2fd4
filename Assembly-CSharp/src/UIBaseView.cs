/*
 * Views track a Show or Hide state and move between the two through Open and Close. Both guard
 * against repeated calls, register with UIViewManager when IsLoadView is set, play the attached
 * UITweenedCtrler forward or backward, and raise start and complete hooks around the tween.
 * Closing ends with Hiding, which stops invokes and coroutines and deactivates the object, after
 * which UIViewManager is asked to update its top state. The Immediate variants skip the tweens.
 * Parameters set through SetOpenParams are passed to DoParseOpenParams once the next open
 * completes.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面基类
/// 1.界面打开或关闭时，可以指定动作
/// 2.管理打开状态
/// 3.管理动画组
/// </summary>
[RequireComponent(typeof(UITweenedCtrler))]
[DisallowMultipleComponent]
public class UIBaseView : UIBase
{
    UITweenedCtrler _tweenedCtrler;
    /// <summary>
    ///  展示状态
    /// </summary>
    public enum ShowState
    {
        Hide = 0,
        Show = 1,
    }
    /// <summary>
    /// 自定义事件委托
    /// </summary>
    /// <param name="view"></param>
    /// <param name="isShow"></param>
    public delegate void UIAction(UIBaseView view, bool isShow);

    protected ShowState _showState;

    private bool isInit = false;

    string _openParamsStr;

    /// <summary>
    /// The string is kept until the next DoOpenComplete, which parses and clears it. Null or empty
    /// strings are never parsed.
    /// </summary>
    public void SetOpenParams(string paramsStr)
    {
        _openParamsStr = paramsStr;
    }

    protected virtual void DoParseOpenParams(string paramsStr)
    {
    }

    public System.Action OnOpenStart;

    public System.Action OnOpenComplete;

    public System.Action OnCloseStart;

    public System.Action<UIBaseView> OnCloseComplete;

    public ShowState State { get { return _showState; } }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Runs DoInit at most once per instance. Open calls Init on every open, so subclasses can rely
    /// on it having run before the first DoOpenStart.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            _tweenedCtrler = GetComponent<UITweenedCtrler>();
            DoInit();
        }
    }

    /// <summary>
    /// 需要初始化调用
    /// </summary>
    protected virtual void DoInit()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

    }

    public virtual void Open()
    {
        Open(null, null);
    }

    public virtual void Close()
    {
        Close(null, null);
    }

    /// <summary>
    /// Unlike Open, this does not call Init, does not register with UIViewManager and plays no
    /// tween.
    /// </summary>
    public virtual void ImmediateOpen()
    {
        if (_showState == ShowState.Show)
        {
            return;
        }

        _showState = ShowState.Show;

        Debug.Log(DebugHelp.Colour("View:{0} -> {1} ", GetType().Name, Color.yellow, "打开", Color.green));

        DoOpenStart();
        Display();
        DoOpenComplete();
    }

    public virtual void ImmediateClose()
    {
        if (_showState == ShowState.Hide)
        {
            return;
        }

        _showState = ShowState.Hide;
        Debug.Log(DebugHelp.Colour("View:{0} -> {1} ", GetType().Name, Color.yellow, "关闭", Color.red));
        DoCloseStart();
        Hiding();
        DoCloseComplete();
    }

    /// <summary>
    /// Removal from UIViewManager mirrors the registration done in Open, and both are gated by
    /// IsLoadView.
    /// </summary>
    public virtual void Hiding()
    {
        CancelInvoke();
        StopAllCoroutines();
        _showState = ShowState.Hide;
        //从显示列表中移除  

        if (IsLoadView)
        {
            UIViewManager.RemoveDisplayerView(this);
        }

        gameObject.SetActive(false);
    }

    public virtual void Open(TweenedAction onComplete)
    {
        Open(null, onComplete);
    }

    public virtual void Close(TweenedAction onComplete)
    {
        Close(null, onComplete);
    }

    public virtual void OnChangedToTop()
    {
    }

    /// <summary>
    /// The order is: mark Show, register, Init, start hooks, activate, then tween. The caller's
    /// onComplete fires before DoOpenComplete.
    /// </summary>
    public virtual void Open(TweenedAction onStart, TweenedAction onComplete)
    {
        if (_showState == ShowState.Show)
        {
            return;
        }

        _showState = ShowState.Show;

        _showState = ShowState.Show;

        if (IsLoadView)
        {
            UIViewManager.AddDisplayerView(this);
        }

        Init();

        Debug.Log(DebugHelp.Colour("View:{0} -> {1} - {2}", GetType().Name, Color.yellow, "打开", Color.green, name, Color.yellow));

        DoOpenStart();

        Display();

        // Falls back to fetching the controller if Init did not store one.
        _tweenedCtrler = _tweenedCtrler ?? GetComponent<UITweenedCtrler>();

        if (_tweenedCtrler != null)
        {
            _tweenedCtrler.Play(true, onStart, delegate {
                onComplete?.Invoke();
                DoOpenComplete();
            });
        }
        else
        {
            onStart?.Invoke();
            onComplete?.Invoke();

            DoOpenComplete();
    }

        // Called synchronously, so it runs before any open tween has finished.
        OnChangedToTop();
}

    /// <summary>
    /// Uses the _tweenedCtrler stored by Init, Open or Reset; if there is none, the view closes at
    /// once. DoCloseComplete, which updates the top state and raises OnCloseComplete, only runs
    /// after the view has been hidden and moved to the front of its sibling list.
    /// </summary>
    public virtual void Close(TweenedAction onStart, TweenedAction onComplete)
    {
        if (_showState == ShowState.Hide)
        {
            return;
        }

        _showState = ShowState.Hide;
        Debug.Log(DebugHelp.Colour("View:{0} -> {1} ", GetType().Name, Color.yellow, "关闭", Color.red));

        DoCloseStart();

        if (_tweenedCtrler != null)
        {
            _tweenedCtrler.Play(false, onStart, delegate
            {
                Hiding();
                onComplete?.Invoke();
                // In uGUI the first sibling is drawn beneath the others.
                transform.SetAsFirstSibling();
                DoCloseComplete();
            });
        }
        else
        {
            onStart?.Invoke();
            Hiding();
            onComplete?.Invoke();
            transform.SetAsFirstSibling();
            DoCloseComplete();
        }
    }

    protected virtual void DoOpenStart()
    {
        if (OnOpenStart != null)
        {
            OnOpenStart();
        }
    }

    protected virtual void DoOpenComplete()
    {
        if (OnOpenComplete != null)
        {
            OnOpenComplete();
        }

        // Parameters are consumed after OnOpenComplete, so its listeners run first. They are then
        // cleared so that a later open without new parameters does not parse them again.
        if (string.IsNullOrEmpty(_openParamsStr) == false)
        {
            DoParseOpenParams(_openParamsStr);

            _openParamsStr = null;
        }
    }

    protected virtual void DoCloseStart()
    {
        if (OnCloseStart != null)
        {
            OnCloseStart();
        }
    }

    protected virtual void DoCloseComplete()
    {
        // Runs after Hiding, so when IsLoadView is set the manager already has this view removed
        // from its display list.
        UIViewManager.GetInstance().UpdateTopState();
        if (OnCloseComplete != null)
        {
            OnCloseComplete(this);
        }
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; this makes sure a
    /// UITweenedCtrler reference exists.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        _tweenedCtrler = GetComponent<UITweenedCtrler>() ?? gameObject.AddComponent<UITweenedCtrler>();
    }

    public virtual void CustomAction(string Param)
    {

    }

    public virtual void CustomAction(object param)
    {

    }
}
