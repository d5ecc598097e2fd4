using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppCore.Common
{
    /// <summary>
    /// Synchronous load cache keyed by path and type, cleared per asset bundle when that bundle
    /// unloads.
    /// </summary>
    public static class ResourcePool
    {
        private class Context
        {
            public UnityEngine.Object Object { get; set; }
            public string AssetBundleName { get; set; }
            public string Path { get; set; }
        }

        private static readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>();

        public static Action<string, UnityEngine.Object> OnUnload { get; set; }

        public static void Init()
        {
            ResourceLoader.Instance.OnAssetBundleUnload += AssetBundleUnload;
        }

        public static UnityEngine.Object LoadResource(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // Failed loads are cached as null and not retried until their bundle unloads.
            var key = (type == null ? string.Empty : type.AssemblyQualifiedName) + "|" + path;
            if (!_contexts.TryGetValue(key, out var ctx))
            {
                ctx = new Context
                {
                    Object = ResourceLoader.Instance.Load(path, type, out var assetBundleName), AssetBundleName = assetBundleName, Path = path
                };
                _contexts.Add(key, ctx);
            }

            return ctx.Object;
        }

        public static T LoadResource<T>(string path) where T : UnityEngine.Object
        {
            return LoadResource(path, typeof(T)) as T;
        }

        private static void AssetBundleUnload(string assetBundleName)
        {
            _contexts.RemoveAll((path, ctx) => ctx.AssetBundleName == assetBundleName, (path, ctx) =>
            {
                // Listeners are notified before the object is destroyed so they can drop their
                // references.
                OnUnload?.Invoke(ctx.Path, ctx.Object);
                // allowDestroyingAssets is true because these are loaded assets, not scene
                // objects.
                UnityEngine.Object.DestroyImmediate(ctx.Object, true);
            });
        }
    }
}
