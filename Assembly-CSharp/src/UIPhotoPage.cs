/*
 * Shows one player's photo gallery. QueryItems asks PhotoManager for a user's photos, and the
 * OnGetPhotos, OnAddPhoto and OnRemovePhoto callbacks rebuild a list of pooled UIPhotoItem toggles
 * under m_ItemRoot. Clicking an item makes it the current item and requests its image from
 * ImageController. The success callback decodes the bytes into one shared texture shown in
 * m_imgRawImage. Like, complain and delete actions send requests and show a waiting indicator,
 * which the matching callbacks hide. Init subscribes every handler and Clear removes them, so the
 * two must be called in pairs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Video;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using DG.Tweening.Core.Easing;
using UnityEngine.UI;

using Models;

public class UIPhotoPage : MonoBehaviour
{

    /// <summary>
    /// Parent of the pooled items. Its ToggleGroup makes the photo toggles mutually exclusive, and
    /// its child order is the display order that RefreshItemList indexes into.
    /// </summary>
    public GameObject m_ItemRoot;

    public GameObject m_pnlOther;
    public GameObject m_pnlSelf;

    public RawImage m_imgRawImage;
    public UIWatiItem m_Wait;


    public Text m_labLike1;
    public Text m_labLike2;

    public Image m_imgDemo;

    public Image m_imgBlock;
    /// <summary>
    /// One texture is reused for every displayed photo. LoadImage resizes it to each decoded image,
    /// so the initial 200x200 size only matters before the first load.
    /// </summary>
    private Texture2D m_Texure;

    /// <summary>
    /// User whose photos are shown. It is compared with the local player's id to choose between the
    /// owner and visitor layouts.
    /// </summary>
    public int m_UserId;
    /// <summary>
    /// Item whose image is shown or awaited. The image callbacks and the like, complain and delete
    /// actions all act on it. It is null after QueryItems until an item is selected.
    /// </summary>
    private UIPhotoItem m_CurPhotoItem;

    public void Init()
    {
        // C# events keep duplicate subscriptions, so calling Init twice without Clear makes every
        // handler run twice.
        Singleton<PlayerController>.Instance.OnComplain += OnComplain;

        Singleton<PhotoManager>.Instance.OnGetPhotos += OnGetPhotos;
        Singleton<PhotoManager>.Instance.OnAddPhoto += OnAddPhoto;
        Singleton<PhotoManager>.Instance.OnRemovePhoto += OnRemovePhoto;
        Singleton<PhotoManager>.Instance.OnLikePhoto += OnLikePhoto;

        Singleton<ImageController>.Instance.OnGetImageSuccess += OnGetImageSuccess;
        Singleton<ImageController>.Instance.OnGetImageFail += OnGetImageFail;

        Misc.SetActive(m_imgBlock.gameObject, false);

        // Any change to the local player's photo collection rebuilds the list, even while another
        // player's photos are shown.
        Singleton<PlayerManager>.Instance.MyPlayer.Photos.OnItemChanged += OnPhotoItemChanged;

        ClearItems();
        // The texture is not released by Clear, so a later Init reuses it.
        if(m_Texure == null)
        {
            m_Texure = new Texture2D(200, 200);
        }
    }

    public void Clear()
    {
        Misc.SetActive(m_imgBlock.gameObject, false);
        Singleton<PlayerController>.Instance.OnComplain -= OnComplain;

        Singleton<ImageController>.Instance.OnGetImageSuccess -= OnGetImageSuccess;
        Singleton<ImageController>.Instance.OnGetImageFail -= OnGetImageFail;

        Singleton<PhotoManager>.Instance.OnGetPhotos -= OnGetPhotos;
        Singleton<PhotoManager>.Instance.OnAddPhoto -= OnAddPhoto;
        Singleton<PhotoManager>.Instance.OnLikePhoto -= OnLikePhoto;
        Singleton<PhotoManager>.Instance.OnRemovePhoto -= OnRemovePhoto;

        Singleton<PlayerManager>.Instance.MyPlayer.Photos.OnItemChanged -= OnPhotoItemChanged;

        ClearItems();
    }

    private void OnPhotoItemChanged(Common.ILongKeySyncDictionary arg1, object arg2)
    {
        RefreshItemList();
    }


    private void OnComplain(PlayerController arg1, int Code, ComplainReason arg3, int arg4)
    {
        // Hides the indicator shown by OnClickComplain, and adds a success hint when the code is
        // 0.
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            HintUtility.ShowHint(Language.ComplainSucess);
        }
    }

    public void OnClickComplain()
    {
        // Reports the current photo's image name. Only a zero return shows the waiting indicator
        // that OnComplain later hides.
        int Code = Singleton<PlayerController>.Instance.Complain(m_UserId, ComplainReason.Image, m_CurPhotoItem.m_Photo.ImageName);
        HintUtility.ShowHintAtErrorCode(Code);

        if(Code == 0)
        {
            Waiting.Show();
        }
    }

    private void OnLikePhoto(PhotoManager arg1, int Code, int UserId, long Id)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);

        if(Code == 0)
        {
            // Both labels show the current photo's LikeCount as it stands when the reply arrives.
            m_labLike1.text = m_CurPhotoItem.m_Photo.LikeCount.ToString();
            m_labLike2.text = m_CurPhotoItem.m_Photo.LikeCount.ToString();
        }
    }

    private void OnRemovePhoto(PhotoManager arg1, int Code, long arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshItemList();
    }

    private void OnAddPhoto(PhotoManager arg1, int Code, long Id)
    {
        Waiting.Hide();
        RefreshItemList();
    }

    private void OnGetImageSuccess(ImageController arg1, string FileName, byte[] ImageBytes)
    {
        // ImageController is a shared singleton. The name check ignores replies for other files,
        // including ones requested before the current item changed.
        if(m_CurPhotoItem != null && m_CurPhotoItem.m_Photo != null)
        {
            if (m_CurPhotoItem.m_Photo.ImageName == FileName)
            {
                RefreshData(m_CurPhotoItem, ImageBytes);
            }
        }
        
    }

    private void OnGetImageFail(ImageController arg1, string FileName)
    {
        if(m_CurPhotoItem != null && m_CurPhotoItem.m_Photo.ImageName == FileName)
        {
            // Retries the same download after 5 seconds through GetPhoto. QueryItems cancels any
            // pending retry.
            Invoke("GetPhoto", 5.0f);
            HintUtility.ShowHint(string.Format(Language.DownladFileFail, FileName));
        }
    }

    private void OnDisable()
    {
        // Disabling the page returns all items to the pool, so RefreshItemList or QueryItems has
        // to rebuild the list when it is shown again.
        ClearItems();
    }


    public void ClearItems()
    {
        // Always takes child 0, so the loop ends only once GameObjectPool.Free detaches that child
        // from m_ItemRoot. The toggle is reset and the click handler removed so a reused item
        // starts clean.
        while(m_ItemRoot.transform.childCount > 0)
        {
            UIPhotoItem Item = m_ItemRoot.transform.GetChild(0).GetComponent<UIPhotoItem>();
            Item.m_tog.isOn = false;
            Item.Clear();
            Item.OnClick -= OnClickItem;

            GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
    }

    public void RefreshItemList()
    {
        ClearItems();
        Misc.SetActive(m_imgBlock.gameObject, false);

        bool IsSelf = m_UserId == Singleton<PlayerManager>.Instance.MyPlayer.UserId;

        // The owner gets an extra leading item with no photo, outside the toggle group and without
        // a click handler. It moves every photo item one index later.
        if (IsSelf)
        {
            UIPhotoItem PhotoItem = GameObjectPool.Allocate(UIPhotoItem.RES_NAME).GetComponent<UIPhotoItem>();
            PhotoItem.gameObject.SetActive(true);
            PhotoItem.Refresh(m_UserId, null);
            PhotoItem.m_tog.group = null;
            PhotoItem.transform.SetParent(m_ItemRoot.transform);
            PhotoItem.transform.localScale = Vector3.one;
            PhotoItem.transform.localPosition = Vector3.zero;
            PhotoItem.transform.localPosition = Vector3.zero;
            
        }

        // The rented list is handed back to the pool at the end of this method.
        List<Photo> PhotoList = ListPool<Photo>.Instance.Rent();
        foreach (var pair in Singleton<AppCore.PhotoManager>.Instance.Photos)
        {
            PhotoList.Add(pair.Value);
        }
        
        // Sorts by Id, highest first, so ids 3, 7, 5 are listed as 7, 5, 3.
        PhotoList.Sort(delegate(Photo x, Photo y) { return y.Id.CompareTo(x.Id); });

        bool Selected = false;
        for (int i = 0; i < PhotoList.Count; i++)
        {
            // Other players only see photos whose ImageState is Reviewed; the owner also sees the
            // rest, including ones under review or failed.
            if(IsSelf || PhotoList[i].ImageState == ImageState.Reviewed)
            {
                UIPhotoItem PhotoItem = GameObjectPool.Allocate(UIPhotoItem.RES_NAME).GetComponent<UIPhotoItem>();
                PhotoItem.gameObject.SetActive(true);
                PhotoItem.m_tog.group = m_ItemRoot.GetComponent<ToggleGroup>();
                PhotoItem.Refresh(m_UserId, PhotoList[i]);
                PhotoItem.transform.SetParent(m_ItemRoot.transform);
                PhotoItem.transform.localScale = Vector3.one;
                PhotoItem.transform.localPosition = Vector3.zero;

                PhotoItem.transform.localPosition = Vector3.zero;
                PhotoItem.OnClick += OnClickItem;
                PhotoItem.m_tog.isOn = false;
                // Selects the first photo of the sorted list that passes the filter.
                if(!Selected)
                {
                    Selected = true;
                    OnClickItem(PhotoItem);
                }
            }
        }

        // Tests the unfiltered count. If a visitor gets photos but none are reviewed, the else
        // branch runs, and the childCount check finds no item to turn on.
        if(PhotoList.Count == 0)
        {
            Misc.SetActive(m_pnlOther.gameObject, false);
            Misc.SetActive(m_pnlSelf.gameObject, false);

            Misc.SetActive(m_imgRawImage.gameObject, false);
            Misc.SetActive(m_Wait.gameObject, false);
            Misc.SetActive(m_imgDemo.gameObject, true);
        }
        else
        {
            // Turns on the first photo toggle. That is index 0 for a visitor and index 1 for the
            // owner, because of the leading item.
            int index = 0;
            if (IsSelf)
            {
                index = 1;
            }
            if (m_ItemRoot.transform.childCount > index)
            {
                m_ItemRoot.transform.GetChild(index).GetComponent<UIPhotoItem>().m_tog.isOn = true;
            }
        }
        ListPool<Photo>.Instance.Return(PhotoList);
    }

   

    private void OnGetPhotos(PhotoManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);

        if(Code == 0)
        {
            RefreshItemList();
        }
    }

    /// <summary>
    /// Reads m_CurPhotoItem's photo. The wait item stays visible until OnGetImageSuccess hides it.
    /// </summary>
    private void GetPhoto()
    {
        Misc.SetActive(m_Wait.gameObject, true);
        Singleton<ImageController>.Instance.GetImage(m_CurPhotoItem.m_Photo.ImageName);
    }

    public void OnClickItem(UIPhotoItem Item)
    {
        if(Item.m_Photo == null)
        {
            Debug.Log("------------------------------");
        }
        m_CurPhotoItem = Item;
        // Photos that failed review are not downloaded. The block image and the owner panel
        // replace the picture.
        if (m_CurPhotoItem.m_Photo.ImageState == ImageState.ReviewFail)
        {
            Misc.SetActive(m_imgBlock.gameObject, true);
            Misc.SetActive(m_imgRawImage.gameObject, false);
            Misc.SetActive(m_pnlOther.gameObject, false);
            Misc.SetActive(m_pnlSelf.gameObject, true);
            return;
        }

        Misc.SetActive(m_imgBlock.gameObject, false);
        GetPhoto();
    }

    /// <summary>
    /// Called from OnGetImageSuccess for the current item. It picks the owner or visitor panel,
    /// decodes the bytes into the shared texture, and sizes the RawImage to that texture with
    /// SetNativeSize.
    /// </summary>
    private void RefreshData(UIPhotoItem Item, byte[] ImageBytes)
    {
        bool IsSelf = m_UserId == Singleton<PlayerManager>.Instance.MyPlayer.UserId;

        Misc.SetActive(m_imgDemo.gameObject, false);
        Misc.SetActive(m_pnlOther.gameObject, !IsSelf);
        Misc.SetActive(m_pnlSelf.gameObject, IsSelf);


        Misc.SetActive(m_Wait.gameObject, false);
        m_Texure.LoadImage(ImageBytes);
        Misc.SetActive(m_imgRawImage.gameObject, true);
        m_imgRawImage.texture = m_Texure;

        m_imgRawImage.SetNativeSize();


        m_labLike1.text = Item.m_Photo.LikeCount.ToString();
        m_labLike2.text = Item.m_Photo.LikeCount.ToString();

        
    }


    public void OnClickLike()
    {
        if(m_CurPhotoItem != null)
        {
            // Liking one's own photo is refused here, without sending a request.
            if(m_UserId == Singleton<PlayerManager>.Instance.MyPlayer.UserId)
            {
                HintUtility.ShowHint(Language.LikeSelf);
                return;
            }
            int Code = Singleton<PhotoManager>.Instance.LikePhoto(m_UserId, m_CurPhotoItem.m_Photo.Id);
            HintUtility.ShowHintAtErrorCode(Code);
            if(Code == 0)
            {
                Waiting.Show();
            }
        }
    }

    public void QueryItems(int UserId)
    {
        // Cancels a retry left over from a failed download for the previous user. It then resets
        // the view to the demo image until OnGetPhotos rebuilds the list.
        CancelInvoke("GetPhoto");
        m_CurPhotoItem = null;
        m_UserId = UserId;
        ClearItems();
        Misc.SetActive(m_imgBlock.gameObject, false);
        Misc.SetActive(m_pnlOther.gameObject, false);
        Misc.SetActive(m_pnlSelf.gameObject, false);
        Misc.SetActive(m_imgRawImage.gameObject, false);
        Misc.SetActive(m_Wait.gameObject, false);
        Misc.SetActive(m_imgDemo.gameObject, true);
        int Code = Singleton<PhotoManager>.Instance.GetPhotos(UserId);
        HintUtility.ShowHintAtErrorCode(Code);
        if(Code == 0)
        {
            Waiting.Show();
        }
    }

    public void OnClickDelete()
    {
        if(m_CurPhotoItem != null)
        {
            Player Me = Singleton<PlayerManager>.Instance.MyPlayer;
            // A photo used as the current head icon cannot be deleted. The check compares the head
            // icon name built from the photo's image name with the player's HeadIcon.
            if(HeadIconHelper.MakePhotoHeadIcon(m_CurPhotoItem.m_Photo.ImageName) == Me.HeadIcon)
            {
                HintUtility.ShowHint(Language.PhotoUsedByHeadIcon);
                return;
            }
            // The callback reads m_CurPhotoItem when the dialog closes, so it removes whichever
            // item is current at that moment.
            ConfirmDialogView.Confirm(Language.ConfirmDelete, (bool ok) =>
           {
               if (ok)
               {
                   int Code = Singleton<PhotoManager>.Instance.RemovePhoto(m_CurPhotoItem.m_Photo.Id);
                   HintUtility.ShowHintAtErrorCode(Code);
                   if (Code == 0)
                   {
                       Waiting.Show();
                   }
               }
           });
        }
    }
}
