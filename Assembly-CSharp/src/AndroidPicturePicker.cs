/*
 * Sends a photo request to the Android native object and turns its asynchronous JSON reply into
 * events. The constructor registers OnTakePhoto under the same name that PickPicture calls, so a
 * reply can only be handled once a picker has been constructed. A success reply carries the image
 * as Base64 text, which is decoded to bytes. A failure, or any exception while reading the reply,
 * raises the bytes event with false and null, and a cancel raises only OnCancelEvent.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

public class AndroidPicturePicker : IPicturePicker
{
    private const string MethodName = "takePhoto";

    public event Action<bool, byte[]> OnReadIPictureBytesEvent;

    public event Action OnCancelEvent;

    public AndroidPicturePicker()
    {
        AndroidNative.Instance.RegisterMessageHandler(MethodName, OnTakePhoto);
    }

    public void PickPicture()
    {
        AndroidNative.Instance.JavaObject.Call(MethodName);
    }

    private void OnTakePhoto(JToken jToken)
    {
        try
        {
            AndroidNative.ResultCode resultCode = (AndroidNative.ResultCode)jToken["Result"].ToObject<int>();
            // A result code outside these three cases raises no event at all.
            switch (resultCode)
            {
                case AndroidNative.ResultCode.Success:
                    {
                        byte[] texture2DBytes = Convert.FromBase64String(jToken["Base64StrBytes"].ToString());
                        OnReadIPictureBytesEvent?.Invoke(true, texture2DBytes);
                        break;
                    }

                case AndroidNative.ResultCode.Failed:
                    {
                        OnReadIPictureBytesEvent?.Invoke(false, null);
                        break;
                    }

                case AndroidNative.ResultCode.Cancel:
                    {
                        OnCancelEvent?.Invoke();
                        break;
                    }

            }
        }
        catch (Exception e)
        {
            OnReadIPictureBytesEvent?.Invoke(false, null);
            Debug.LogError(e.StackTrace);
        }
    }
}
