/*
 * Forwards a save request to the Android native Java object's saveImage call, then reports success
 * immediately.
 */
using System;

public class AndroidImageSaver : IImageSaver
{
    public Action<IImageSaver, bool> OnSave { get; set; }
    
    public void Save(string path, string mimeType)
    {
        AndroidNative.Instance.JavaObject.Call("saveImage", path, mimeType);
        OnSave?.Invoke(this, true);
    }
}
