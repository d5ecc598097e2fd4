using System.Collections.Generic;
using AppCore.Common;
using UnityEngine;

namespace AppCore
{
    /// <summary>
    /// 飘字提示
    /// Shows short floating hints (UIHintItem) on top of the UI canvas. Each hint is a pooled
    /// UIHintItem that shows itself, hides after its display time, and is then returned to the
    /// pool. A new hint pushes the ones still on screen down, so they do not overlap.
    /// </summary>
    public static class HintUtility
    {
        /// <summary>
        /// Prefab of one hint (a UIHintItem), loaded through GameObjectPool.
        /// </summary>
        public const string HINT_ITEM_RES_PATH = "Views/Items/UIHintItem";

        /// <summary>
        /// How far a hint still on screen moves down when a newer one appears.
        /// </summary>
        const float HintSpacing = 60f;

        const float MoveDuration = 0.2f;

        /// <summary>
        /// At most this many hints are on screen; a newer one hides the oldest.
        /// </summary>
        const int MaxShowingCount = 3;

        /// <summary>
        /// The hints on screen, oldest first.
        /// </summary>
        static readonly List<UIHintItem> _items = new List<UIHintItem>();

        static bool _listening;

        /// <summary>
        /// Shows the text as a hint. A null or empty text shows nothing.
        /// </summary>
        public static void ShowHint(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Listen();

            // Drops items that were destroyed with their parent (e.g. on a scene load).
            _items.RemoveAll(item => item == null || !item.gameObject.activeSelf);

            // Older hints make room for the new one; the oldest goes when there are too many.
            while (_items.Count >= MaxShowingCount)
            {
                var oldest = _items[0];
                _items.RemoveAt(0);
                oldest.Hid();
            }
            foreach (var item in _items)
            {
                item.DoMoveDown(HintSpacing, MoveDuration);
            }

            Transform parent = null;
            var viewManager = UIViewManager.GetInstance();
            if (viewManager != null)
            {
                parent = viewManager.transform;
            }

            GameObject go = GameObjectPool.Allocate(HINT_ITEM_RES_PATH, parent);
            UIHintItem hintItem = go != null ? go.GetComponent<UIHintItem>() : null;
            if (hintItem == null)
            {
                Debug.LogWarning(string.Format("Hint item {0} could not be loaded; hint: {1}", HINT_ITEM_RES_PATH, text));
                if (go != null)
                {
                    GameObjectPool.Free(go);
                }
                return;
            }

            if (parent != null)
            {
                // On top of every view layer.
                go.transform.SetParent(parent, false);
                go.transform.SetAsLastSibling();
            }

            _items.Add(hintItem);
            hintItem.Show(text);
        }

        /// <summary>
        /// Shows the text of an error code (from the ErrorCode table). Success (0) shows nothing,
        /// so callers may pass every result code through here.
        /// </summary>
        public static void ShowHintAtErrorCode(int errorCode)
        {
            if (errorCode == Models.ErrorCode.Success)
            {
                return;
            }

            ShowHint(Models.ErrorCode.ToString(errorCode));
        }

        /// <summary>
        /// Shows a text of the Language table (callers pass the Language property, e.g.
        /// Language.SMSAuthCodeSent).
        /// </summary>
        public static void ShowHintAtLanguage(string languageText)
        {
            ShowHint(languageText);
        }

        static void Listen()
        {
            if (_listening)
            {
                return;
            }
            _listening = true;
            UIHintItem.OnHidComplete += OnHintHidComplete;
        }

        /// <summary>
        /// A hidden hint goes back to the pool, which deactivates it (its Update would otherwise
        /// keep hiding it).
        /// </summary>
        static void OnHintHidComplete(UIHintItem item)
        {
            _items.Remove(item);
            if (item != null)
            {
                GameObjectPool.Free(item.gameObject);
            }
        }
    }
}
