/*
 * Lets MessagePack serialize the generic sync collections by reusing its built-in dictionary and
 * collection formatters. CustomResolver is a singleton. GetFormatter<T> reads a per-type static
 * cache, and the cache's static constructor asks the helper class for a formatter. The helper maps
 * the type's open generic definition to a table index and builds the matching formatter by
 * reflection. For any other type it returns null, which MessagePack treats as "no formatter from
 * this resolver".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MessagePack;
using MessagePack.Formatters;

namespace Common.MessagePackExtensions
{
    public class CustomResolver : IFormatterResolver
    {
        /// <summary>
        /// Shared instance; the private constructor keeps callers from creating others.
        /// </summary>
        public static readonly CustomResolver Instance = new CustomResolver();
        private CustomResolver()
        {
        }

        // GetFormatter<T>'s get cost is only once per type.
        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The runtime keeps one copy of this generic static class per T, so the reflection lookup
        /// runs inside a static constructor, which the CLR runs at most once per type even under
        /// concurrent access.
        /// </summary>
        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                // The cast holds because the helper closes each formatter over T itself; a null
                // result simply stays null.
                Formatter = (IMessagePackFormatter<T>)CustomResolveryResolverGetFormatterHelper.GetFormatter(typeof(T));
            }
        }
    }
    
    public static class CustomResolveryResolverGetFormatterHelper
    {
        /// <summary>
        /// Keys are open generic definitions, so any closed type such as SyncList&lt;Foo&gt; is
        /// found through GetGenericTypeDefinition.
        /// </summary>
        private static readonly Dictionary<Type, int> lookup = new Dictionary<Type, int>() {
            {typeof(IntKeySyncDictionary<>), 0}, {typeof(LongKeySyncDictionary<>), 1}, {typeof(StrKeySyncDictionary<>), 2}, {typeof(SyncList<>), 3}, 
        };

        internal static object GetFormatter(Type t)
        {
            var ti = t.GetTypeInfo();

            if (ti.IsGenericType)
            {
                var genericType = ti.GetGenericTypeDefinition();
                // Other generic types, for example List<int>, get no formatter here.
                if (!lookup.TryGetValue(genericType, out int formatterIndex)) { return null; }

                switch (formatterIndex)
                {
                    // Example: IntKeySyncDictionary<Foo> becomes GenericDictionaryFormatter<int,
                    // Foo, IntKeySyncDictionary<Foo>>, that is the key type, the value type and
                    // the concrete collection type.
                    case 0: return CreateInstance(typeof(global::MessagePack.Formatters.GenericDictionaryFormatter<,,>), new []{typeof(int), ti.GenericTypeArguments[0], t});
                    case 1: return CreateInstance(typeof(global::MessagePack.Formatters.GenericDictionaryFormatter<,,>), new []{typeof(long), ti.GenericTypeArguments[0], t});
                    case 2: return CreateInstance(typeof(global::MessagePack.Formatters.GenericDictionaryFormatter<,,>), new []{typeof(string), ti.GenericTypeArguments[0], t});
                    // Lists use GenericCollectionFormatter<element, collection type>.
                    case 3: return CreateInstance(typeof(global::MessagePack.Formatters.GenericCollectionFormatter<,>), new []{ti.GenericTypeArguments[0], t});
                    default:
                        return null;
                }
            }

            return null;
        }

        static object CreateInstance(Type genericType, Type[] genericTypeArguments, params object[] arguments)
        {
            // Every call here passes no extra arguments, so the formatter's parameterless
            // constructor is used.
            return Activator.CreateInstance(genericType.MakeGenericType(genericTypeArguments), arguments);
        }
    }
}
