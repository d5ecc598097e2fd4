/*
 * Holds the app's picture picker, created once as an AndroidPicturePicker in the static
 * constructor, and resizes textures by bilinear sampling, either to a given size or by a scale
 * factor.
 */
using UnityEngine;

public static class PicturePickerHelper
{
    public static IPicturePicker PicturePicker
    {
        get;
    }

    static PicturePickerHelper()
    {
        PicturePicker = new AndroidPicturePicker();
    }

    /// <summary>
    /// 按像素大小放缩Texture
    /// </summary>
    /// <param name="source">源图片</param>
    /// <param name="targetWidth">目标宽度</param>
    /// <param name="targetHeight">目标高度</param>
    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D texture2D = new Texture2D(targetWidth, targetHeight, source.format, false);
        // Each target pixel (j, i) samples the source at (j / width, i / height); for a width of
        // 100, u runs from 0 to 0.99, so u never reaches exactly 1.
        for (int i = 0; i < texture2D.height; i++)
        {
            for (int j = 0; j < texture2D.width; j++)
            {
                // 计算当前坐标在原图中的比例坐标
                Color newColor = source.GetPixelBilinear((float)j / texture2D.width, (float)i / texture2D.height);
                texture2D.SetPixel(j, i, newColor);
            }
        }

        // Apply uploads the SetPixel changes; without it, the returned texture would not show them
        // when rendered.
        texture2D.Apply();
        return texture2D;
    }

    /// <summary>
    /// 按比例大小放缩Texture
    /// </summary>
    /// <param name="scale">放缩比例. 通常为[0, 1]</param>
    public static Texture2D ScaleTexture(Texture2D source, float scale)
    {
        // 计算缩放后的新尺寸
        float newWidth = source.width * scale;
        float newHeight = source.height * scale;
        // The sizes are truncated, so 1024 × 0.3 = 307.2 becomes 307.
        return ScaleTexture(source, (int)newWidth, (int)newHeight);
    }
}
