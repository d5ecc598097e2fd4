/*
 * Instantiation helpers and IList iteration extensions. The For overloads do nothing when the list
 * or the callback is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameUtility
{
    // 实例化对象
    public static T Instantiate<T>(T obj) where T : Object
    {
        return Object.Instantiate(obj);
    }

    // 实例化并且获取某个组件
    public static T InstantiateGetCom<T>(Object obj) where T : Component
    {
        // The as cast yields null when obj is not a GameObject, and in that case null is returned.
        GameObject comp = Object.Instantiate(obj) as GameObject;
        if (comp != null)
            return comp.GetComponent<T>();
        return null;
    }

    public static void For<T>(this IList<T> list, OnListFor<T> action)
    {
        if (action == null || list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            // A false return from the callback stops the loop; e.g. a callback returning false at
            // index 2 never sees index 3 or later.
            if (!action(i, list[i]))
                return;
        }
    }
    public static void For<T>(this IList<T> list, OnListFor2<T> action)
    {
        if (action == null || list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            if (!action(list[i]))
                return;
        }
    }

    public static void For<T>(this IList<T> list, System.Action<T> action)
    {
        if (action == null || list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            // This overload cannot stop early, so every item is visited.
            action(list[i]);
        }
    }

    public delegate bool OnListFor<T>(int i, T item);
    public delegate bool OnListFor2<T>(T item);
}
