using UnityEngine;

/// <summary>
/// The crop frame over a captured texture (CropTextureHandler): Init sizes it to the texture, Move
/// drags it and Zoom scales it, both kept inside the texture's area.
/// </summary>
public class CropAreaCtrler : MonoBehaviour
{
    [SerializeField]
    private float _minScale = 0.2f;

    [SerializeField]
    private float _maxScale = 1f;

    private Vector2 _textureSize;

    private RectTransform Rect => transform as RectTransform;

    /// <summary>
    /// Starts at full size, centred on a texture of the given size.
    /// </summary>
    public void Init(Vector2 textureSize)
    {
        _textureSize = textureSize;
        transform.localScale = Vector3.one * _maxScale;
        if (Rect != null)
        {
            Rect.anchoredPosition = Vector2.zero;
        }
        Clamp();
    }

    /// <summary>
    /// Moves the frame by a drag delta (screen pixels).
    /// </summary>
    public void Move(Vector2 delta)
    {
        if (Rect == null)
        {
            return;
        }
        Rect.anchoredPosition += delta;
        Clamp();
    }

    /// <summary>
    /// Grows (positive) or shrinks (negative) the frame's scale by factor.
    /// </summary>
    public void Zoom(float factor)
    {
        float scale = Mathf.Clamp(transform.localScale.x + factor, _minScale, _maxScale);
        transform.localScale = new Vector3(scale, scale, 1);
        Clamp();
    }

    /// <summary>
    /// Keeps the scaled frame inside the texture: its centre may move at most half the room left.
    /// </summary>
    private void Clamp()
    {
        if (Rect == null)
        {
            return;
        }
        Vector2 size = Rect.rect.size * transform.localScale.x;
        float roomX = Mathf.Max(0, (_textureSize.x - size.x) / 2);
        float roomY = Mathf.Max(0, (_textureSize.y - size.y) / 2);
        Vector2 pos = Rect.anchoredPosition;
        Rect.anchoredPosition = new Vector2(Mathf.Clamp(pos.x, -roomX, roomX), Mathf.Clamp(pos.y, -roomY, roomY));
    }
}
