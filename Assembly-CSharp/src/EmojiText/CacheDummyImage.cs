/*
 * Pooled item like CacheButton but caching only the Button component, under its own fixed pool
 * path string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EmojiText
{
    public class CacheDummyImage : CacheItem
    {
        public Button Button;

        public override string GetPoolPath()
        {
            return $"EmojiTextPool/DummyImage";
        }

        public override void Init(GameObject go, Transform parent)
        {
            base.Init(go, parent);
            Button = go.GetComponent<Button>();
        }
    }
}
