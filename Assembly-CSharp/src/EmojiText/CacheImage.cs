/*
 * Pooled item that caches only the Image component at Init, returned under its own fixed pool path
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EmojiText
{
    public class CacheImage : CacheItem
    {
        public Image Image;

        public override string GetPoolPath()
        {
            return $"EmojiTextPool/Image";
        }

        public override void Init(GameObject go, Transform parent)
        {
            base.Init(go, parent);
            Image = go.GetComponent<Image>();
        }
    }
}
