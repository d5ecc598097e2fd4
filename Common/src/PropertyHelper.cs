/*
 * Reflection helpers that find public properties by name on an object's runtime type and read,
 * write or inspect them. Nothing is cached, so each call repeats the lookup. A missing name gives
 * -1, null or no change rather than an exception.
 */
using System;
using System.Reflection;

namespace Common
{
    public static class PropertyHelper
    {
        /// <summary>
        /// The index is a position in the array GetProperties returns, so it only has meaning
        /// against that same array.
        /// </summary>
        public static int IndexOf(object obj, string name)
        {
            var properties = obj.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].Name == name)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// A null result means either that no such property exists or that its value is null.
        /// GetProperty throws AmbiguousMatchException when more than one property has the name.
        /// </summary>
        public static object GetValue(object obj, string name)
        {
            var propertyInfo = obj.GetType().GetProperty(name);
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(obj);
            }

            return null;
        }

        public static void SetValue(object obj, string name, object value)
        {
            var propertyInfo = obj.GetType().GetProperty(name);
            if (propertyInfo != null)
            {
                // Numeric targets get the value converted with Convert first, so a string "12" or
                // a long 12 can fill an Int16 property. Out-of-range input, such as 300 for a
                // Byte, throws OverflowException. Enum properties are handed the Int32 produced by
                // Convert.ToInt32.
                if (propertyInfo.PropertyType.IsEnum)
                {
                    propertyInfo.SetValue(obj, Convert.ToInt32(value));
                }
                else if (propertyInfo.PropertyType == typeof(Int32))
                {
                    propertyInfo.SetValue(obj, Convert.ToInt32(value));
                }
                else if (propertyInfo.PropertyType == typeof(Int16))
                {
                    propertyInfo.SetValue(obj, Convert.ToInt16(value));
                }
                else if (propertyInfo.PropertyType == typeof(Byte))
                {
                    propertyInfo.SetValue(obj, Convert.ToByte(value));
                }
                else if (propertyInfo.PropertyType == typeof(Int64))
                {
                    propertyInfo.SetValue(obj, Convert.ToInt64(value));
                }
                else
                {
                    // Any other type is passed through unconverted, so the value must already be
                    // assignable to the property type.
                    propertyInfo.SetValue(obj, value);
                }
            }
        }

        /// <summary>
        /// With inherit set to true, the search also covers inherited declarations of the property.
        /// Returns null when the property or the attribute is absent.
        /// </summary>
        public static T GetAttribute<T>(object obj, string name) where T : Attribute
        {
            var propertyInfo = obj.GetType().GetProperty(name);
            if (propertyInfo != null)
            {
                var attr = propertyInfo.GetCustomAttribute(typeof(T), true);
                if (attr != null)
                {
                    return attr as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Stops at the first callback that returns false and returns false; true means all
        /// properties were visited.
        /// </summary>
        public static bool Foreach(Type type, Func<PropertyInfo, bool> callback)
        {
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                if (!callback(property))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool Foreach(object obj, Func<PropertyInfo, bool> callback)
        {
            return Foreach(obj.GetType(), callback);
        }
    }
}
