/*
 * Finds types that carry a given attribute and passes each attribute and its type to a callback.
 * The scan can cover all loaded assemblies, a list of assembly names, or one assembly. A callback
 * returning false stops the whole scan and makes the overload return false; otherwise every type
 * is visited and the result is true. GetMethod separately finds a public method of a type that is
 * marked with the attribute.
 */
using System;
using System.Reflection;

namespace Common
{
	public static class AttributeHelper
	{
		public static bool Foreach<TAttribute>(Func<TAttribute, Type, bool> callback) where TAttribute : Attribute
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!Foreach(assembly, callback))
				{
					return false;
				}
			}
			return true;
		}
		public static bool Foreach<TAttribute>(string[] assemblyStrings, Func<TAttribute, Type, bool> callback) where TAttribute : Attribute
		{
			// A null list falls back to every assembly already loaded in the current domain.
			if (assemblyStrings == null)
			{
				return Foreach(callback);
			}
			foreach (var assembly in assemblyStrings)
			{
				if (!Foreach(AppDomain.CurrentDomain.Load(assembly), callback))
				{
					return false;
				}
			}
			return true;
		}
		public static MethodInfo GetMethod<TAttribute>(Type classType) where TAttribute : Attribute
		{
			foreach (var method in classType.GetMethods())
			{
				if (Attribute.IsDefined(method, typeof(TAttribute), true))
				{
					return method;
				}
			}
			return null;
		}
		public static bool Foreach<TAttribute>(Assembly assembly, Func<TAttribute, Type, bool> callback) where TAttribute : Attribute
		{
			if (assembly != null && !assembly.IsDynamic)
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					Singleton<Logger>.Instance.LogException(ex);
					// Types that failed to load appear as null entries here, and the loop below
					// skips them.
					types = ex.Types;
				}
				foreach (var type in types)
				{
					try
					{
						if (type != null && type.GetCustomAttribute<TAttribute>(true) is TAttribute attribute && !callback(attribute, type))
						{
							return false;
						}
					}
					catch (Exception ex)
					{
						// An exception from one type or its callback is logged, and the scan moves
						// on to the next type.
						Singleton<Logger>.Instance.LogException(ex);
					}
				}
			}
			return true;
		}
	}
}
