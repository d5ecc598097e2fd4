/*
 * Holds a width, a height and an optional "WxH" key for one resolution. The default value is 0x0
 * with a null Key, which IsValid rejects. Equality compares only Width and Height and ignores Key.
 */
using UnityEngine;

#region 分辨率相关

    public struct ResolutionValue
    {
        private int m_width;

        private int m_height;

        public string Key;

        public int Width
        {
            get { return m_width; }
            // Setters are private, so the size is fixed at construction; only Key can change
            // afterwards.
            private set { m_width = value; }
        }

        public int Height
        {
            get { return m_height; }
            private set { m_height = value; }
        }

        public ResolutionValue(int width, int height) : this()
        {
            Width = width;
            Height = height;
        }

        public bool IsValid()
        {
            return Width > 0 && Height > 0;
        }

        public static bool operator ==(ResolutionValue Value1, ResolutionValue Value2)
        {
            return Value1.Width == Value2.Width && Value1.Height == Value2.Height;
        }

        public static bool operator !=(ResolutionValue Value1, ResolutionValue Value2)
        {
            return Value1.Width != Value2.Width || Value1.Height != Value2.Height;
        }
    }
    #endregion
