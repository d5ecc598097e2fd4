/*
 * Animates a short-lived hint label. Show fades the text in, slides it to EndLocalY and shrinks it
 * from 1.75 to 1. After m_DisplayTime seconds, Update calls Hid, which fades the text out, drops
 * it 140 and shrinks it to 0.25. The start and complete callbacks of each fade set IsShowing and
 * IsHiding and raise static events, so one listener can follow every item. The fade and move
 * tweens are kept in fields, and starting a new one kills the one still playing.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIHintItem : GameBehaviour
{
    [SerializeField]
    protected float m_DisplayTime = 3f;

    [SerializeField]
    protected Text m_TextUI;

    [SerializeField]
    protected RectTransform rectTransform;

    [SerializeField]
    protected float EndLocalY = -180f;

    private Tweener _tweenerMove;
    private Tweener _tweener;
    private float _endValue = 0f;
    bool isStartCoroutine = false;
    private float _currentTime;

    /// <summary>
    /// 是否正在显示
    /// </summary>
    public bool IsShowing { get; protected set; }
    /// <summary>
    /// 是否正在关闭
    /// </summary>
    public bool IsHiding { get; protected set; }

    public UIHintItem Show(string text, float duration = .45f)
    {
        // IsShowing is set when the show fade starts and cleared when it completes, so Show is
        // only ignored while the fade-in is running.
        if (IsShowing)
        {
            return this;
        }

        m_TextUI.text = text;
        // Each show starts from a fixed pose: y -40 and scale 1.75.
        rectTransform.anchoredPosition = new Vector3(0f, -40f, 0f);
        rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
        gameObject.SetActive(true);
        // Restarts the countdown that Update uses to trigger Hid.
        _currentTime = m_DisplayTime;
        DoFade(1f, duration).OnStart(DoShowStart).OnComplete(DoShowComplete).SetEase(Ease.OutCubic);
        DOLocalMoveY(EndLocalY, duration).SetEase(Ease.OutCubic);
        transform.DOScale(new Vector3(1, 1, 1), duration).SetEase(Ease.OutCubic);

        return this;
    }

    public UIHintItem Hid(float duration = .45f)
    {

        if (IsHiding)
        {
            return this;
        }

        DoFade(0f, duration).OnStart(DoHidStart).OnComplete(DoHidComplete).SetEase(Ease.InCubic);
        // The drop is measured from the current y, not from EndLocalY.
        DOLocalMoveY(rectTransform.anchoredPosition.y - 140, duration).SetEase(Ease.InCubic);
        rectTransform.DOScale(new Vector3(0.25f, 0.25f, 0.25f), duration).SetEase(Ease.InCubic);

        return this;
    }

    public Tweener DoFade(float endValue, float duration)
    {
        if (_tweener != null && _tweener.IsPlaying())
        {
            _tweener.Kill();
        }
        _tweener = m_TextUI.DOFade(endValue, duration);
        return _tweener;
    }

    public Tweener DoMoveDown(float endValue, float duration)
    {
        // The move is counted down from the last target, not the current position. For example, a
        // last target of -180 followed by DoMoveDown(60) moves to -240.
        _endValue -= endValue;
        return DOLocalMoveY(_endValue, duration);
    }

    public Tweener DOLocalMoveY(float endValue, float duration)
    {
        if (_tweenerMove != null && _tweenerMove.IsPlaying())
        {
            _tweenerMove.Kill();
        }
        _endValue = endValue;
        _tweenerMove =rectTransform.DOAnchorPosY(endValue, duration);
        return _tweenerMove;
    }

    public static event Action<UIHintItem> OnShowStart;
    private static void ShowStart(UIHintItem item)
    {
        if (OnShowStart != null)
            OnShowStart(item);
    }

    public static event Action<UIHintItem> OnShowComplete;
    private static void ShowComplete(UIHintItem item)
    {
        if (OnShowComplete != null)
            OnShowComplete(item);
    }

    public static event Action<UIHintItem> OnHidStart;
    private static void HidStart(UIHintItem item)
    {
        if (OnHidStart != null)
            OnHidStart(item);
    }

    public static event Action<UIHintItem> OnHidComplete;
    private static void HidComplete(UIHintItem item)
    {
        if (OnHidComplete != null)
            OnHidComplete(item);
    }

    protected virtual void DoShowStart()
    {
        IsShowing = true;
        IsHiding = false;
        ShowStart(this);
    }

    protected virtual void DoShowComplete()
    {
        IsShowing = false;
        IsHiding = false;
        ShowComplete(this);

    }

    protected virtual void DoHidStart()
    {
        // Scale is reset to 1 when the hide fade starts.
        rectTransform.localScale = new Vector3(1, 1, 1);
        IsHiding = true;
        IsShowing = false;
        HidStart(this);
    }

    protected virtual void DoHidComplete()
    {
        IsHiding = false;
        IsShowing = false;
        // After hiding, the item is parked at y 80 while still active.
        rectTransform.anchoredPosition = new Vector2(0,80);
        HidComplete(this);
    }

    public void Update()
    {
        // Once the countdown reaches zero, Hid is called every frame; the IsHiding flag turns
        // repeat calls into no-ops while the hide fade runs.
        if (_currentTime <= 0)
        {
            Hid();
            return;
        }
        _currentTime -= Time.deltaTime;
    }
}
