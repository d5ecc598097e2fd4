/*
 * Lets the pointer drag a UI element by its anchored position. When the drag ends, it moves the
 * element back so its rectangle lies inside the parent's rect. Awake caches the edge offsets from
 * the pivot, OnDrag adds each pointer delta, and OnEndDrag clamps the edges and rebuilds the
 * position. An optional Selectable is turned off for the length of the drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class DragableRectTransform : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private RectTransform m_rectTransform;
    [SerializeField]
    private Selectable m_selectable;
    private float _bottom;
    private float _left;
    private float _top;
    private float _right;
    /// <summary>
    /// Edge offsets from the pivot are computed once, so later changes to size or pivot are not
    /// picked up.
    /// </summary>
    void Awake() {
        Rect rect = m_rectTransform.rect;
        _left = (0 - m_rectTransform.pivot.x) * rect.width;
        _right = (1 - m_rectTransform.pivot.x) * rect.width;
        _bottom = (0 - m_rectTransform.pivot.y) * rect.height;
        _top = (1 - m_rectTransform.pivot.y) * rect.height;
    }
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
        if (m_selectable != null) {
            m_selectable.enabled = false;
        }
    }
    void IDragHandler.OnDrag(PointerEventData eventData) {
        m_rectTransform.anchoredPosition += eventData.delta;
    }
    void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
        if (m_selectable != null) {
            m_selectable.enabled = true;
        }
        float left = m_rectTransform.anchoredPosition.x + _left;
        float right = m_rectTransform.anchoredPosition.x + _right;
        float bottom = m_rectTransform.anchoredPosition.y + _bottom;
        float top = m_rectTransform.anchoredPosition.y + _top;
        var parentRect = m_rectTransform.parent.GetComponent<RectTransform>().rect;
        float screenHeight = parentRect.height;
        float screenWidth = parentRect.width;
        Rect rect = m_rectTransform.rect;
        // Example: with width 100, pivot 0.5 and anchored x 20, left is -30 and right is 70; these
        // clamp to 0 and 100, so x becomes 50.
        left = Mathf.Clamp(left, 0, screenWidth - rect.width);
        right = Mathf.Clamp(right, rect.width, screenWidth);
        bottom = Mathf.Clamp(bottom, 0, screenHeight - rect.height);
        top = Mathf.Clamp(top, rect.height, screenHeight);
        Vector2 pivotoffset = m_rectTransform.pivot - new Vector2(0.5f, 0.5f);
        m_rectTransform.anchoredPosition = new Vector2((left + right) / 2 + rect.width * pivotoffset.x, (top + bottom) / 2 + rect.height * pivotoffset.y);
    }
}
