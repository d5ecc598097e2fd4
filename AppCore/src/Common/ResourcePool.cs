/*
 * Loads through ResourceLoader.Instance and remembers each result, null included, together with
 * the asset bundle it came from. Init subscribes to the loader's bundle-unload event. When a
 * bundle unloads, its entries are dropped, OnUnload is raised for each of them and the asset is
 * then destroyed.
 */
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
        }

        private static readonly Dictionary<(string Path, Type Type), Context> _contexts = new Dictionary<(string Path, Type Type), Context>();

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

            // Only the first call per path and type reaches the loader; a failed load is cached as
            // null and is not retried.
            if (!_contexts.TryGetValue((path, type), out var ctx))
            {
                ctx = new Context
                {
                    Object = ResourceLoader.Instance.Load(path, type, out var assetBundleName), AssetBundleName = assetBundleName
                };
                _contexts.Add((path, type), ctx);
            }

            return ctx.Object;
        }

        public static T LoadResource<T>(string path) where T : UnityEngine.Object
        {
            return LoadResource(path, typeof(T)) as T;
        }

        private static void AssetBundleUnload(string assetBundleName)
        {
            _contexts.RemoveAll((key, ctx) => ctx.AssetBundleName == assetBundleName, (key, ctx) =>
            {
                // OnUnload runs before DestroyImmediate so that listeners such as GameObjectPool
                // can still release instances of the asset; passing true allows assets to be
                // destroyed.
                OnUnload?.Invoke(key.Path, ctx.Object);
                UnityEngine.Object.DestroyImmediate(ctx.Object, true);
            });
        }
    }
}
