using System.Linq;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// What the tests add to the views' loaded prefabs, which as text files hold only their root components.
    /// </summary>
    internal static class Prefabs
    {
        public static T Prefab<T>(string path) where T : Component
        {
            return AppCore.Common.ResourcePool.LoadResource<GameObject>(path).GetComponent<T>();
        }

        public static T Child<T>(Component parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        public static T[] Children<T>(Component parent, int count) where T : Component
        {
            return Enumerable.Range(0, count).Select(i => Child<T>(parent, typeof(T).Name + i)).ToArray();
        }
    }
}
