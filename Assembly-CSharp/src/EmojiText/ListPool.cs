/*
 * Static cache of reusable List<T> instances: Get hands a list out and Release gives it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace EmojiText
{
    public static class ListPool<T>
    {
        /// <summary>
        /// Static fields of a generic class are separate per closed type, so List&lt;int&gt; and
        /// List&lt;string&gt; pools never mix; the lambda empties a list.
        /// </summary>
        private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => l.Clear());

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
