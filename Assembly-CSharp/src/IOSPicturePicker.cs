/*
 * iOS counterpart of the Android picker. The constructor subscribes to the IOSNative photo events,
 * and PickPicture starts the native TakePhoto call. A success decodes the Base64 image and raises
 * the bytes event with true, and a cancel raises OnCancelEvent.
 */
using System;
using UnityEngine;

public class IOSPicturePicker : IPicturePicker
{
    public event Action<bool, byte[]> OnReadIPictureBytesEvent;

    public event Action OnCancelEvent;

    public IOSPicturePicker()
    {
        IOSNative.Instance.OnTakePhotoSuccess += TakePhotoSuccess;
        IOSNative.Instance.OnTakePhotoCancel += TakePhotoCancel;
    }

    public void PickPicture()
    {
        IOSNative.Instance.TakePhoto();
    }

    private void TakePhotoSuccess(IOSNative sender, string imageBase64)
    {
        byte[] texture2DBytes = Convert.FromBase64String(imageBase64);

        OnReadIPictureBytesEvent?.Invoke(true, texture2DBytes);
    }

    private void TakePhotoCancel(IOSNative sender)
    {
        OnCancelEvent?.Invoke();
    }
}
