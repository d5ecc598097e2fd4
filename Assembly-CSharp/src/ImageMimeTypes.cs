/// <summary>
/// Holds MIME type strings for JPEG and PNG images.
/// </summary>
public static class ImageMimeTypes
{
    public static string Jpeg = "image/jpeg";
    public static string Png = "image/png";
}
