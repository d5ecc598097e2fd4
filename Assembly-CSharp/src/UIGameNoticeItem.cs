/*
 * Scrolls a notice text leftward each frame and raises two static events: OnStartNext once the
 * text has travelled its own width plus 32 units, and OnComplete once it has travelled its width
 * plus the width given to Show, which resets position and flags so the item can be reused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UIGameNoticeItem : GameBehaviour
{
    [SerializeField]
    private float speed = 3;

    [SerializeField]
    private Text _textUI;

    private float width;
    public void Show(string value, float width)
    {
        _textUI.text = value;
        this.width = width;
        isStartNext = false;
        isComplete = false;
        rect.anchoredPosition = new Vector2(0, 0);
    }

    private RectTransform rect;
    protected override void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    private bool isStartNext;
    private bool isComplete;
    public static event System.Action<UIGameNoticeItem> OnStartNext;
    public static event System.Action<UIGameNoticeItem> OnComplete;

    public void Update()
    {
        // Distance travelled is the negated x, since motion starts at 0 and goes left.
        float dis = - rect.anchoredPosition.x;
        // For a 200-wide text and a width of 800, OnStartNext fires at 232 and OnComplete at 1000.
        if (dis < rect.rect.width + width)
        {
            // 判断是否开始滚动下一条
            if (dis >= rect.rect.width + 32 && !isStartNext && OnStartNext != null) {
                isStartNext = true;
                OnStartNext(this);
            }

            // 滚动
            rect.anchoredPosition += Vector2.left * Time.deltaTime * speed;
        }
        else {
            // 滚动完成了
            if (!isComplete && OnComplete != null) {
                isComplete = true;
                OnComplete(this);
            }
        }
    }
}
