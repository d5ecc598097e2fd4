/*
 * Shows world notices one at a time through pooled UIGameNoticeItem objects. OnNotice shows a
 * notice at once when none is on screen and queues it otherwise. The view opens when an item is
 * shown while the view is inactive, and at that point the root is reset to the origin.
 */
using AppCore;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameNoticeShowView : UIBasePoolView<UIGameNoticeItem>
{
    public const string VIEW_NAME = "UISystemBroadcastView";
    private struct NoticeData
    {
        public WorldNotificationType Type;
        public string Text;
    }

    [SerializeField]
    private RectTransform _root;
    [SerializeField]
    private float _speed = 3;

    private List<NoticeData> _texts = new List<NoticeData>();
    private float _canvasWidth;
    protected override void Awake()
    {
        base.Awake();
        // The handlers are hooked to static events on UIGameNoticeItem, so every item's completion
        // reaches this view.
        UIGameNoticeItem.OnComplete += OnComplete;
        UIGameNoticeItem.OnStartNext += OnStartNext;
    }

    public void OnStartNext(UIGameNoticeItem obj)
    {
    }

    /// <summary>
    /// showItemCount is the number of items on screen. count only numbers item names in the order
    /// they are shown: the first item is named 0, the next 1.
    /// </summary>
    int showItemCount = 0;
    int count = 0;
    /// <summary>
    /// Called when a notice item finishes. The item goes back to the pool. When no items are
    /// showing and none is queued, the view closes and the pool is emptied; otherwise the oldest
    /// queued notice is shown next.
    /// </summary>
    void OnComplete(UIGameNoticeItem obj)
    {
        showItemCount--;
        ReturnPoolObj(obj);
        if (showItemCount == 0 && _texts.Count == 0)
        {
            Close();
            CleanPool();
        }
        else
        {
            if(_texts.Count > 0)
            {
                var data = _texts[0];
                _texts.RemoveAt(0);
                ShowItem(data);
            }
        }
    }

    public void OnNotice(WorldNotificationType arg, string text)
    {
        if (showItemCount != 0)
        {
            _texts.Add(new NoticeData() { Type = arg, Text = text });
        }
        else
        {
            ShowItem(new NoticeData() { Type = arg, Text = text });
        }
    }

    private void ShowItem(NoticeData data)
    {
        showItemCount++;
        _canvasWidth = GetComponent<RectTransform>().rect.width;
        var item = GetPoolObj();
        item.name = (count++).ToString();

        item?.Show(data.Text, _root.rect.width);

        if (!IsActive())
        {
            _root.anchoredPosition = Vector2.zero;
            Open();
        }
    }

    public void Update()
    {
    }
}
