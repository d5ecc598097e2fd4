/*
 * Pooled UI item that caches its GameObject's Image and Button components once at Init, so later
 * users skip repeated lookups.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EmojiText
{
    public class CacheButton : CacheItem
    {
        public Image Image;

        public Button Button;

        public override string GetPoolPath()
        {
            return $"EmojiTextPool/Button";
        }

        public override void Init(GameObject go, Transform parent)
        {
            base.Init(go, parent);
            // GetComponent gives null when the component is absent, so the field then stays null.
            Image = go.GetComponent<Image>();
            Button = go.GetComponent<Button>();
        }
    }
}
