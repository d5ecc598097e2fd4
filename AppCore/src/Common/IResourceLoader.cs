/*
 * Loads Unity assets by path or runtime type, returning the asset bundle name that supplied each,
 * and announces bundle unloads by name.
 */
using System;
using UnityEngine;

namespace AppCore.Common
{
    public interface IResourceLoader
    {
        T Load<T>(string assetPath, out string assetBundleName) where T : UnityEngine.Object;
        UnityEngine.Object Load(string assetPath, Type typeInfo, out string assetBundleName);
        event Action<string> OnAssetBundleUnload;
    }
}
