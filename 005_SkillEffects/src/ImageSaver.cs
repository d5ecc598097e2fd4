using System;
using UnityEngine;

public static class ImageSaver
{
    public static IImageSaver Instance { get; private set; }

    static ImageSaver()
    {
        // Chosen by the running platform; one with no native saver reports every save as failed.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Instance = new AndroidImageSaver();
                break;
            case RuntimePlatform.IPhonePlayer:
                Instance = new IOSImageSaver();
                break;
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                Instance = new WindowsImageSaver();
                break;
            default:
                Instance = new UnsupportedImageSaver();
                break;
        }
    }

    /// <summary>
    /// No way to save into the device's pictures here: OnSave(false) at once.
    /// </summary>
    private class UnsupportedImageSaver : IImageSaver
    {
        public Action<IImageSaver, bool> OnSave { get; set; }

        public void Save(string path, string mimeType)
        {
            Debug.LogWarning(string.Format("No image saver on {0}: {1}", Application.platform, path));
            OnSave?.Invoke(this, false);
        }
    }
}
