/*
 * Saves an image through the iOS native bridge and reports the result asynchronously: the
 * constructor subscribes to the bridge's success and failure callbacks, which raise OnSave with
 * true or false.
 */
using System;

public class IOSImageSaver : IImageSaver
{
    public Action<IImageSaver, bool> OnSave { get; set; }
    
    public IOSImageSaver()
    {
        IOSNative.Instance.OnSaveImageSuccess += SaveImageSuccess;
        IOSNative.Instance.OnSaveImageFail += SaveImageFail;
    }

    public void Save(string path, string mimeType)
    {
        // OnSave is not raised here; it fires later from a bridge callback.
        IOSNative.Instance.SaveImage(path, mimeType);
    }

    private void SaveImageSuccess(IOSNative sender)
    {
        OnSave?.Invoke(this, true);
    }
    
    private void SaveImageFail(IOSNative sender)
    {
        OnSave?.Invoke(this, false);
    }
}
