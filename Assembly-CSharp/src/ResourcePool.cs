/*
 * Lazy singleton that loads Unity assets through ResourceLoader and logs a not-found error when a
 * load fails. The non-generic LoadResource caches each loaded object by path in a static
 * dictionary, so repeated requests return the same object. The generic overloads load again on
 * every call and do not cache. LoadResourceAsync reports its result through the callback, giving
 * default on an empty path or a failed load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourcePool
{
    private static Dictionary<string, UnityEngine.Object> m_ObjectPool = new Dictionary<string, UnityEngine.Object>();

    public ResourcePool()
    {

    }

    public void GC()
    {
    }

    public void Clear()
    {
        GC();
    }

    private static ResourcePool m_Instance;
    public static ResourcePool GetResourcePool()
    {
        if (m_Instance == null)
        {
            m_Instance = new ResourcePool();
        }
        return m_Instance;
    }

    public UnityEngine.Object LoadResource(string path, Type typeInfo)
    {
        if (string.IsNullOrEmpty(path))
            return null;
        // The path alone is the cache key, so a later call with the same path but another type
        // returns the first cached object.
        if (m_ObjectPool.ContainsKey(path))
            return m_ObjectPool[path];
        var obj = ResourceLoader.Instance.Load(path, typeInfo);
        if (obj == null)
        {
            Debug.LogError("Resource not find:" + path);
            return null;
        }
        m_ObjectPool.Add(path, obj);
        return obj;
    }

    public T LoadResource<T> (string path) where T:UnityEngine.Object
    {
        if (string.IsNullOrEmpty(path))
            return null;
        var obj = default(T);

        obj = ResourceLoader.Instance.Load<T>(path);
        if (obj == null)
        {
            Debug.LogError("Resource not find:" + path);
            return null;
        }
        return obj;
    }

    public void LoadResourceAsync<T>(string path, System.Action<T> onCompleted) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(path))
        {
            onCompleted?.Invoke(default(T));
            return;
        }
        // The load is a direct call, so the callback runs before this method returns.
        var obj = ResourceLoader.Instance.Load<T>(path);
        if (obj != null)
        {
            if (onCompleted != null)
                onCompleted.Invoke(obj);
            return;
        }
        Debug.LogError("Resource not find:" + path);
        onCompleted?.Invoke(default(T));
    }
}
