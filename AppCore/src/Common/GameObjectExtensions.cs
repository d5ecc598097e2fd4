/*
 * Returns the GameObject's component of the requested type, adding one only when GetComponent
 * finds none, so repeated calls yield the same component. The generic form and the Type-based form
 * behave the same.
 */
using System;
using UnityEngine;

namespace AppCore.Common
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }

            return component;
        }

        public static Component GetOrAddComponent(this GameObject gameObject, Type type)
        {
            var component = gameObject.GetComponent(type);
            if (component == null)
            {
                component = gameObject.AddComponent(type);
            }

            return component;
        }
    }
}
