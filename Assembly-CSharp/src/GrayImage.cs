using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可置灰图片
/// An Image that can be shown grayed (locked, unavailable) and back in its own colour.
/// </summary>
public class GrayImage : Image
{
    [SerializeField]
    private Color _grayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    private Color _normalColor = Color.white;

    public bool IsGray { get; private set; }

    /// <summary>
    /// Tints the image gray, keeping its alpha; the colour it had is restored by SetNormal.
    /// </summary>
    public void SetGray()
    {
        if (IsGray)
        {
            return;
        }
        IsGray = true;
        _normalColor = color;
        color = new Color(_grayColor.r, _grayColor.g, _grayColor.b, _normalColor.a);
    }

    public void SetNormal()
    {
        if (!IsGray)
        {
            return;
        }
        IsGray = false;
        color = _normalColor;
    }
}
