using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class IOSNative : MonoBehaviour
{
#if UNITY_IOS && !UNITY_EDITOR
    private const string PLUGIN_NAME = "__Internal";
#endif

    //* *
    // FIELDS
    //* *
    private static IOSNative _instance;

    //* *
    // PROPERTIES
    //* *
    public Action<IOSNative, string> OnTakePhotoSuccess { get; set; }
    public Action<IOSNative> OnTakePhotoCancel { get; set; }
    public Action<IOSNative> OnSaveImageSuccess { get; set; }
    public Action<IOSNative> OnSaveImageFail { get; set; }
    public Action<IOSNative, string> OnPaySuccess { get; set; }
    public Action<IOSNative> OnPayFail { get; set; }

    public static IOSNative Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IOSNative>();

                if (_instance == null)
                {
                    GameObject IOSNativeGOBJ = new GameObject("IOSNative");
                    _instance = IOSNativeGOBJ.AddComponent<IOSNative>();
                }

                DontDestroyOnLoad(_instance);
            }

            return _instance;
        }
    }

    //* *
    // UNITY METHODS
    //* *
    private void Awake()
    {
        Init();
    }

    //* *
    // PUBLIC METHODS
    //* *
    public void TakePhoto()
    {
#if UNITY_IOS && !UNITY_EDITOR
        s_IOSTakePhoto();
#endif
    }
    
    public void Share(string path, string content, string url)
    {
#if UNITY_IOS && !UNITY_EDITOR
        s_IOSNativeShare(path, content, url);
#endif
    }

    public void SaveImage(string path, string mimeType)
    {
#if UNITY_IOS && !UNITY_EDITOR
        s_IOSSaveImage(path, mimeType);
#endif
    }

    public void Pay(string productId)
    {
#if UNITY_IOS && !UNITY_EDITOR
        s_IOSPay(productId);
#endif
    }

    //* *
    // PRIVATE METHODS
    //* *
    private void Init()
    {
#if UNITY_IOS && !UNITY_EDITOR
        s_IOSInit(gameObject.name);
#endif
    }

    //* *
    // EVENT METHODS
    //* *
    private void TakePhotoSuccess(string imageBase64)
    {
        OnTakePhotoSuccess?.Invoke(this, imageBase64);
    }
    
    private void TakePhotoCancel(string message)
    {
        OnTakePhotoCancel?.Invoke(this);
    }

    private void SaveImageSuccess(string message)
    {
        OnSaveImageSuccess?.Invoke(this);
    }
    
    private void SaveImageFail(string message)
    {
        OnSaveImageFail?.Invoke(this);
    }

    private void PaySuccess(string receipt)
    {
        OnPaySuccess?.Invoke(this, receipt);
    }

    private void PayFail(string message)
    {
        OnPayFail?.Invoke(this);
    }

#if UNITY_IOS && !UNITY_EDITOR
    //* *
    // INTERNAL METHODS
    //* *
    [DllImport(PLUGIN_NAME)]
    private static extern void s_IOSInit(string goName);

    [DllImport(PLUGIN_NAME)]
    private static extern void s_IOSTakePhoto();

    [DllImport(PLUGIN_NAME)]
    private static extern void s_IOSNativeShare(string path, string text, string url);

    [DllImport(PLUGIN_NAME)]
    private static extern void s_IOSSaveImage(string path, string mimeType);
    
    [DllImport(PLUGIN_NAME)]
    private static extern void s_IOSPay(string productId);
#endif
}
