/*
 * Image review states; Unreview is zero, so unset values read as Unreview.
 */
namespace Models
{
    public enum ImageState
    {
        Unreview,
        Reviewed,
        Complained,
        ReviewFail
    }
}
