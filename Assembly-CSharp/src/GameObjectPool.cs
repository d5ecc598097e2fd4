/*
 * Static pool that reuses inactive instances of prefabs, keyed by resource name. Each ObjectItem
 * holds the loaded prefab and a queue of freed instances. Init must run first; until then Allocate
 * returns null, Exist returns false and Free does nothing. Allocate takes a queued instance or
 * creates one from the prefab, which is loaded once through ResourcePool. Free detaches and
 * deactivates an instance and queues it under its name. Clear destroys the queued instances and
 * drops the dictionary, so Init is needed again.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameObjectPool
{
    private static Dictionary<string, ObjectItem> m_ObjectPool;

    public static bool Exist(string ResName)
    {
        if (m_ObjectPool == null)
            return false;
        return m_ObjectPool.ContainsKey(ResName) && m_ObjectPool[ResName].Objects.Count > 0;
    }

    public static GameObject Allocate(string ResName, bool IsDefineName = false)
    {
        if (m_ObjectPool == null)
            return null;
        if (string.IsNullOrEmpty(ResName))
            return null;
        ObjectItem os;
        if (!m_ObjectPool.TryGetValue(ResName, out os))
        {
            os = new ObjectItem {Objects = new Queue<GameObject>()};
            m_ObjectPool.Add(ResName, os);
        }
        else if (os.Origin == null)
            os.Objects.Clear();

        // Queued objects that Unity has destroyed compare equal to null and are skipped.
        while (os.Objects.Count > 0)
        {
            var o = os.Objects.Dequeue();
            if (o != null)
                return o;
        }

        // Creates an empty, inactive GameObject named after ResName, with no prefab load.
        if (IsDefineName)
        {
            var temp = new GameObject(ResName);
            Misc.SetActive(temp, false);
            return temp;
        }

        if (os.Origin == null)
        {
            os.Origin = (GameObject) ResourcePool.GetResourcePool().LoadResource(ResName, typeof(GameObject));
            if (os.Origin == null)
            {
                Debug.LogError("Res is null :" + ResName);
                return null;
            }
            // ObjectItem is a struct, so os is a copy; without this write-back the loaded Origin
            // would not be stored in the dictionary.
            m_ObjectPool[ResName] = os;
        }

        var go = Object.Instantiate(os.Origin);//真正加载StudioObject
        if (go != null)
        {
            Misc.SetActive(go, false);
            return go;
        }

        return null;
    }

    public static void GC()
    {
    }

    public static void Free(string ResName, GameObject GO)
    {
        if (m_ObjectPool == null)
            return;
        if (GO == null)
        {
            Debug.LogError("Free Resource GO is null :" + ResName);
            return;
        }
        GO.transform.SetParent(null);
       if (GO.activeSelf)
        {
            if (GO.transform.parent != null)
                _ = GO.transform.parent.gameObject.activeInHierarchy;// 去除Errmnuinonefind
            Misc.SetActive(GO, false);
        }
        // Only names that Allocate has already added have a queue; any other name is logged and
        // the object is not pooled.
        if (m_ObjectPool.ContainsKey(ResName))
            m_ObjectPool[ResName].Objects.Enqueue(GO);
        else
            Debug.LogError("Queue is Null,But Call free,Res:"+ResName);
    }

    public static void Init()
    {
        m_ObjectPool = new Dictionary<string, ObjectItem>();
    }

    private static void DestroyObjects()
    {
        ObjectItem os;
        foreach (var kv in m_ObjectPool)
        {
            os = kv.Value;
            while (os.Objects.Count > 0)
            {
                var go = os.Objects.Dequeue();
                    Object.Destroy(go.gameObject);
            }
            os.Origin = null;
        }
    }

    public static void Clear()
    {
        if (m_ObjectPool != null)
        {
            DestroyObjects();
            m_ObjectPool.Clear();
            m_ObjectPool = null;
        }
    }

    private struct ObjectItem
    {
        public GameObject Origin;
        public Queue<GameObject> Objects;
    }
}
