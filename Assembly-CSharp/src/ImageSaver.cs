/// <summary>
/// Provides a shared IImageSaver, which the static constructor sets to an AndroidImageSaver.
/// </summary>
public static class ImageSaver
{
    public static IImageSaver Instance { get; private set; }

    static ImageSaver()
    {
        Instance = new AndroidImageSaver();
    }
}
