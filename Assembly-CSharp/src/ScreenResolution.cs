/*
 * Gives window sizes derived from the desktop size, which is read once and cached. Both sizes are
 * 60% of the desktop height, with the width set to a 9:16 or 16:9 shape. Example: a desktop 1080
 * pixels tall gives 364x648 vertical and 1152x648 horizontal.
 */
using UnityEngine;

public class ScreenResolution
{
    public class Szie2D
    {
        public int Width;
        public int Height;
    }

    private static Szie2D _screenSize;

    public static Szie2D ScreenSize
    {
        get
        {
            if (_screenSize == null)
            {
                var resolution         = ResolutionManager.GetSystemScreenSize();
                _screenSize = new Szie2D()
                {
                    Width            = resolution.Width,
                    Height           = resolution.Height
                };
            }
            return _screenSize;
        }
    }

    const float HeightPercent = 0.6f;
    public static Szie2D GetVerticalScreenSize()
    {
        Szie2D size = new Szie2D
        {
            Height = (int)(ScreenSize.Height * HeightPercent)
        };
        size.Width = (int)((9f / 16f) * size.Height);
        return size;
    }

    public static Szie2D GetHorizontalScreenSize()
    {
        Szie2D size = new Szie2D
        {
            Height = (int)(ScreenSize.Height * HeightPercent)
        };
        size.Width = (int)((16f / 9f) * size.Height);
        return size;
    }
}
