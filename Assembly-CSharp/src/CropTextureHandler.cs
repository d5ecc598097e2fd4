/*
 * Lets the user pan and zoom a crop area over an image, then copies the framed pixels into a new
 * texture. SetTexture shows the image and sizes the crop controller; drags move the area, while
 * mouse scroll and two-finger pinch zoom it. On crop, the main camera renders once into a
 * screen-sized render texture. The rectangle between the two corner markers is then read out and
 * passed to OnCropEvent subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public class CropTextureHandler : MonoBehaviour
{
    [SerializeField]
    private RawImage _image;
    [SerializeField]
    private CropAreaCtrler _cropAreaCtrler;
    [SerializeField]
    private RectTransform _cropAeraRect;
    [SerializeField]
    private RectTransform _leftBottom;
    [SerializeField]
    private RectTransform _rightTop;
    [Range(1, 5)]
    [SerializeField]
    private float _zoomFactor = 1;

    private RenderTexture _renderTexture;

    public event Action<Texture2D> OnCropEvent;

    public RenderTexture DisplayCropTexture
    {
        get
        {
            if (_renderTexture == null)
            {
                // Created at screen size on first request and never resized afterwards.
                _renderTexture = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
            }

            return _renderTexture;
        }
    }

    float _lastDistance;


    private void Update()
    {
        if (Input.touchCount > 1)
        {
            Touch encounteredTouch = Input.GetTouch(1);
            if (encounteredTouch.phase == TouchPhase.Began)
            {
                // The squared distance between the fingers when the second one lands becomes the
                // pinch baseline.
                _lastDistance = Vector2.SqrMagnitude(Input.touches[0].position - Input.touches[1].position);
            }
            else
            {
                float currentDistance = Vector2.SqrMagnitude(Input.touches[0].position - Input.touches[1].position);
                // The change in squared distance becomes a zoom step: fingers moving from 100 to
                // 200 pixels apart add 30000, giving 0.12 times _zoomFactor.
                var factor = (currentDistance - _lastDistance) * 0.000004f * _zoomFactor;
                _lastDistance = currentDistance;
                Debug.Log($" 缩放系数 = {factor}");
                _cropAreaCtrler.Zoom(factor);
            }
        }
    }


    public void SetTexture(Texture2D texture)
    {
        _image.texture = texture;
        _cropAreaCtrler.Init(new Vector2(_image.texture.width, _image.texture.height));
    }

    public void OnClickCrop()
    {
        var cropTexture = GetCropTexture();
        OnCropEvent?.Invoke(cropTexture);
    }

    public void OnDrag(PointerEventData eventData)
    {
        _cropAreaCtrler.Move(eventData.delta);
    }

    public void OnScroll(PointerEventData eventData)
    {
        float factor = eventData.scrollDelta.y * 0.25f * _zoomFactor;
        _cropAreaCtrler.Zoom(factor);
    }

    public Texture2D GetCropTexture()
    {
        Vector3 leftBottomPos = Camera.main.WorldToScreenPoint(_leftBottom.position);
        Vector3 cropAreaSize = Camera.main.WorldToScreenPoint(_rightTop.position) - leftBottomPos;
        Vector2Int size = new Vector2Int((int)cropAreaSize.x, (int)cropAreaSize.y);
        Texture2D cropedTexture = new Texture2D(size.x, size.y, TextureFormat.ARGB32, false);

        Camera.main.targetTexture = DisplayCropTexture;
        Camera.main.Render();
        RenderTexture.active = DisplayCropTexture;
        // The y is flipped against screen height: on a 1080-high screen, an area starting at y 100
        // and 200 high is read from y 780.
        Vector2 pos = new Vector2(leftBottomPos.x, Screen.height - leftBottomPos.y - size.y);
        Rect rect = new Rect(pos, size);
        cropedTexture.ReadPixels(rect, 0, 0);
        cropedTexture.Apply();
        //还原 camera 默认设置
        RenderTexture.active = null;
        Camera.main.targetTexture = null;

        return cropedTexture;
    }
}
