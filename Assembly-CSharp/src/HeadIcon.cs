using System;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 头像控件
/// Shows a player's head icon inside its head frame. The icon is either a built-in
/// HeadIconDefine (sprite from the PlayerHeadIcon atlas) or an uploaded photo (name ":image",
/// see HeadIconHelper), whose small image comes from ImageController. Clicking raises
/// OnClickEvent.
/// The UI widget, not the Models.HeadIcon config row: it lives in the global namespace, which
/// callers with "using Models;" resolve before the imported Models.HeadIcon.
/// </summary>
public class HeadIcon : GameBehaviour, IPointerClickHandler
{
    public const string SPRITE_ATLAS = "SpriteAtlas/PlayerHeadIcon";

    [SerializeField]
    protected Image _icon;

    /// <summary>
    /// Shows a photo head icon; disabled for a built-in one. The images are enabled and disabled
    /// (not their objects), since one of them may sit on this widget's own object.
    /// </summary>
    [SerializeField]
    protected RawImage _photo;

    [SerializeField]
    protected Image _frame;

    /// <summary>
    /// Optional mark shown on the player's own head icon.
    /// </summary>
    [SerializeField]
    protected GameObject _selfMark;

    public event Action<HeadIcon> OnClickEvent;

    public bool IsSelf { get; private set; }

    /// <summary>
    /// The head icon and frame names of the last Refresh.
    /// </summary>
    public string HeadIconName { get; private set; }
    public string HeadFrameName { get; private set; }

    /// <summary>
    /// Small image name of the photo being fetched, or null.
    /// </summary>
    private string _photoFileName;
    private Texture2D _photoTexture;
    private bool _listening;

    public void SetIsSelf(bool isSelf)
    {
        IsSelf = isSelf;
        if (_selfMark != null)
        {
            _selfMark.SetActive(isSelf);
        }
    }

    /// <summary>
    /// Shows the head icon and head frame of these names. An empty or unknown frame hides the
    /// frame; an empty icon shows no icon.
    /// </summary>
    public void Refresh(string headIcon, string headFrame)
    {
        HeadIconName = headIcon;
        HeadFrameName = headFrame;
        RefreshIcon(headIcon);
        RefreshFrame(headFrame);
    }

    private void RefreshIcon(string headIcon)
    {
        StopWaitingPhoto();

        if (string.IsNullOrEmpty(headIcon))
        {
            SetIconSprite(null);
            SetPhotoVisible(false);
            return;
        }

        string name = HeadIconHelper.Parse(headIcon, out bool isPhoto);
        if (isPhoto)
        {
            SetIconSprite(null);
            SetPhotoVisible(false);

            var imageController = Singleton<ImageController>.Instance;
            _photoFileName = imageController.GetSmallImageName(name);
            _listening = true;
            imageController.OnGetImageSuccess += OnGetImageSuccess;
            imageController.OnGetImageFail += OnGetImageFail;
            // A cached image answers at once, inside this call.
            imageController.GetImage(_photoFileName);
        }
        else
        {
            SetPhotoVisible(false);
            var define = Singleton<DefineManager>.Instance.GetDefine<HeadIconDefine>(name);
            SetIconSprite(define != null ? SpriteAtlasHelper.GetSprite(SPRITE_ATLAS, define.Icon) : null);
        }
    }

    private void RefreshFrame(string headFrame)
    {
        if (_frame == null)
        {
            return;
        }

        Sprite sprite = null;
        if (!string.IsNullOrEmpty(headFrame))
        {
            var define = Singleton<DefineManager>.Instance.GetDefine<HeadFrameDefine>(headFrame);
            if (define != null)
            {
                sprite = SpriteAtlasHelper.GetSprite(SPRITE_ATLAS, define.Icon);
            }
        }

        _frame.sprite = sprite;
        _frame.enabled = sprite != null;
    }

    private void SetIconSprite(Sprite sprite)
    {
        if (_icon == null)
        {
            return;
        }
        _icon.sprite = sprite;
        _icon.enabled = sprite != null;
    }

    private void SetPhotoVisible(bool visible)
    {
        if (_photo != null)
        {
            _photo.enabled = visible;
        }
    }

    private void OnGetImageSuccess(ImageController sender, string fileName, byte[] bytes)
    {
        if (fileName != _photoFileName)
        {
            return;
        }
        StopWaitingPhoto();

        if (_photo == null)
        {
            return;
        }
        // One texture per widget, reused; LoadImage replaces its size and content.
        if (_photoTexture == null)
        {
            _photoTexture = new Texture2D(2, 2);
        }
        _photoTexture.LoadImage(bytes);
        _photo.texture = _photoTexture;
        SetPhotoVisible(true);
    }

    private void OnGetImageFail(ImageController sender, string fileName)
    {
        if (fileName != _photoFileName)
        {
            return;
        }
        // The frame stays; the icon area stays empty.
        StopWaitingPhoto();
    }

    private void StopWaitingPhoto()
    {
        _photoFileName = null;
        if (_listening)
        {
            _listening = false;
            var imageController = Singleton<ImageController>.Instance;
            imageController.OnGetImageSuccess -= OnGetImageSuccess;
            imageController.OnGetImageFail -= OnGetImageFail;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickEvent?.Invoke(this);
    }

    protected override void OnDestroy()
    {
        StopWaitingPhoto();
        if (_photoTexture != null)
        {
            Destroy(_photoTexture);
            _photoTexture = null;
        }
        base.OnDestroy();
    }
}
