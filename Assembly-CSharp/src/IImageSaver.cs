/*
 * Declares an image saver that reports each save back through OnSave with itself and a success
 * flag.
 */
using System;

public interface IImageSaver
{
    Action<IImageSaver, bool> OnSave { get; set; }
    void Save(string path, string mimeType);
}
