/*
 * Drives one photo slot. The slot holds either an existing Photo, whose thumbnail is downloaded
 * and shown, or nothing, in which case it shows an add button that runs the pick-and-upload flow.
 * Refresh chooses the mode from the Photo passed and subscribes only that mode's events, and Clear
 * unsubscribes by the same test on m_Photo. For an empty slot, the picked bytes are size-checked,
 * scaled to a 200x200 JPG and uploaded, and a successful upload is registered with PhotoManager.
 * m_Wait stays visible through the flow and doubles as the busy flag.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using static PicturePickerHelper;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPhotoItem : MonoBehaviour
{
    public static string RES_NAME = "Views/PlayerSpace/PFBPhotoItem";
    public int m_UserId;
    public event Action<UIPhotoItem> OnClick;
    public RawImage m_RawImage;
    public UIWatiItem m_Wait;
    public Toggle m_tog;
    public Button m_btnAdd;
    public Image m_imgChecking;
    public float m_TryInterval = 5;
    public Image m_imgBlcok;
    public Photo m_Photo;
    string m_FileName;
    Texture2D m_Texure;
    /// <summary>
    /// Each Refresh adds handlers, so Clear must run before the slot is refreshed again or reused.
    /// It must also run while m_Photo still holds the value Refresh set, because that value decides
    /// which handlers are removed.
    /// </summary>
    public void Clear()
    {
        if (m_Photo == null)
        {
            PicturePicker.OnReadIPictureBytesEvent -= OnReadIPictureBytesEvent;
            PicturePicker.OnCancelEvent -= OnCancelEvent;
            Singleton<ImageController>.Instance.OnUploadImageSuccess -= OnUploadImageSuccess;
            Singleton<ImageController>.Instance.OnUploadImageFail -= OnUploadImageFail;
            Singleton<PhotoManager>.Instance.OnAddPhoto -= OnAddPhoto;
        }
        else
        {
            Singleton<ImageController>.Instance.OnGetImageSuccess -= OnGetImageSuccess;
            Singleton<ImageController>.Instance.OnGetImageFail -= OnGetImageFail;
        }
    }


    private void OnUploadImageFail(ImageController arg1, string arg2, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);

        Misc.SetActive(m_Wait.gameObject, false);
    }

    private void OnUploadImageSuccess(ImageController arg1, string arg2, ImageState arg3)
    {
        // The upload worked, so the photo record is added. m_Wait stays on unless AddPhoto
        // refuses, and OnAddPhoto hides it if the add later fails.
        Misc.SetActive(m_Wait.gameObject, true);
        var Error = Singleton<PhotoManager>.Instance.AddPhoto(arg2, arg3);
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            Waiting.Show();
        }
        else
        {
            Misc.SetActive(m_Wait.gameObject, false);
        }
    }

    public void Refresh(int UserId, Photo P)
    {
        m_UserId = UserId;
        m_Photo = P;
        if (m_Photo != null)
        {
            Misc.SetActive(m_btnAdd.gameObject, false);
            Misc.SetActive(m_Wait.gameObject, true);
            Misc.SetActive(m_RawImage.gameObject, false);
            m_tog.interactable = true;
            Misc.SetActive(m_imgChecking.gameObject, m_Photo.ImageState == ImageState.Unreview || m_Photo.ImageState == ImageState.Complained);
            Misc.SetActive(m_imgBlcok.gameObject, m_Photo.ImageState == ImageState.ReviewFail);

            // The small image name is stored so that the shared ImageController events, which fire
            // for any requested file, can be matched to this slot.
            m_FileName = Singleton<ImageController>.Instance.GetSmallImageName(P.ImageName);
            Singleton<ImageController>.Instance.OnGetImageSuccess += OnGetImageSuccess;
            Singleton<ImageController>.Instance.OnGetImageFail += OnGetImageFail;
            Singleton<ImageController>.Instance.GetImage(m_FileName);
        }
        else
        {
            Misc.SetActive(m_imgBlcok.gameObject, false);
            Misc.SetActive(m_imgChecking.gameObject, false);
            Misc.SetActive(m_btnAdd.gameObject, true);
            Misc.SetActive(m_Wait.gameObject, false);
            Misc.SetActive(m_RawImage.gameObject, false);
            m_tog.interactable = false;

            PicturePicker.OnReadIPictureBytesEvent += OnReadIPictureBytesEvent;
            PicturePicker.OnCancelEvent += OnCancelEvent;
            Singleton<ImageController>.Instance.OnUploadImageSuccess += OnUploadImageSuccess;
            Singleton<ImageController>.Instance.OnUploadImageFail += OnUploadImageFail;
            Singleton<PhotoManager>.Instance.OnAddPhoto += OnAddPhoto;
        }
    }

    private void OnCancelEvent()
    {
        Misc.SetActive(m_Wait.gameObject, false);
    }

    private void OnAddPhoto(PhotoManager arg1, int Code, long Id)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Code);
        if (Code != 0)
        {
            Misc.SetActive(m_Wait.gameObject, false);
        }
    }

    private void OnReadIPictureBytesEvent(bool bOK, byte[] Data)
    {
        if (bOK)
        {
            // Integer division drops the remainder, so anything under 4 MiB passes. For example,
            // 4,000,000 bytes gives 3906 and then 3, which is accepted, while 4,194,304 bytes
            // gives 4, which is rejected.
            if (Data.Length / 1024 / 1024 > 3)
            {
                HintUtility.ShowHint(Language.FileTooBig);
                Misc.SetActive(m_Wait.gameObject, false);
                return;
            }
            // LoadImage resizes the texture to the picture, so 200x200 is only a starting size.
            // ScaleTexture then makes the 200x200 copy that is encoded as JPG and uploaded along
            // with the original bytes.
            var parameter = new Texture2D(200, 200);
            parameter.LoadImage(Data);
            var newResultData = PicturePickerHelper.ScaleTexture(parameter, 200, 200).EncodeToJPG();

            Singleton<ImageController>.Instance.UploadImage(Data, newResultData, true);
        }
        else
        {
            HintUtility.ShowHint(Language.LoadImageFail);
            Misc.SetActive(m_Wait.gameObject, false);
        }
    }

    private void OnGetImageFail(ImageController arg1, string FileName)
    {
        if (FileName == m_FileName)
        {
            Misc.SetActive(m_Wait.gameObject, false);
            HintUtility.ShowHint(string.Format(Language.DownladFileFail, FileName));
        }
    }

    private void OnGetImageSuccess(ImageController arg1, string FileName, byte[] arg3)
    {
        if (FileName == m_FileName)
        {
            Misc.SetActive(m_Wait.gameObject, false);
            Misc.SetActive(m_RawImage.gameObject, true);
            // One texture per slot is created on first use and reloaded on later downloads.
            if (m_Texure == null)
            {
                m_Texure = new Texture2D(200, 200);
            }
            m_Texure.LoadImage(arg3);
            m_RawImage.texture = m_Texure;
        }
    }

    private void TryGet()
    {
        Singleton<ImageController>.Instance.GetImage(m_FileName);
    }

    public void OnClickAdd()
    {
        // An active m_Wait means a pick or upload is under way, so the click is ignored.
        if (!m_Wait.gameObject.activeSelf)
        {
            var ConfigMisc = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
            var Limit = ConfigMisc.ScoreOfAddPhoto;
            var Item = Singleton<Models.ScoreManager>.Instance.GetItem(Limit);
            // Adding needs MaxScore to reach ScoreOfAddPhoto and fewer photos than MaxPhotoCount.
            // Item only names the requirement in the refusal hint.
            if (Singleton<PlayerManager>.Instance.MyPlayer.MaxScore >= Limit)
            {
                if (Singleton<PhotoManager>.Instance.Photos.Count < ConfigMisc.MaxPhotoCount)
                {

                    Misc.SetActive(m_Wait.gameObject, true);
                    PicturePicker.PickPicture();
                }
                else
                {
                    HintUtility.ShowHint(Language.TooMuchPhoto);
                }
            }
            else
            {
                HintUtility.ShowHint(string.Format(Language.CantUsePhoto, Item.Name));
            }
        }
    }

    public void OnItemValueChange(bool bValue)
    {
        if (bValue && m_Photo != null)
        {
            OnClick?.Invoke(this);
        }
    }
}
