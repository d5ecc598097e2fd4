/*
 * Supplies MessagePack formatters through one shared instance, looking each type up once in
 * GeneratedResolverGetFormatterHelper. The result is kept in a per-type generic static cache, and
 * types the helper does not know yield a null formatter.
 */
using System.Runtime.CompilerServices;
using MessagePack;
using MessagePack.Formatters;
using Models.Interface;
using AppCore.Formatters.Models.Interface;
using AppCore.Formatters.AppCore;

namespace AppCore.Resolvers
{
    public class GeneratedResolver : IFormatterResolver {
        public static readonly IFormatterResolver Instance = new GeneratedResolver();

        /// <summary>
        /// The private constructor leaves Instance as the only object of this class.
        /// </summary>
        GeneratedResolver() { }

        public IMessagePackFormatter<T> GetFormatter<T>() {
            return FormatterCache<T>.Formatter;
        }

        static class FormatterCache<T>
        {
            internal static readonly IMessagePackFormatter<T> Formatter;

            /// <summary>
            /// The runtime runs this static constructor once for each closed type T, so the helper
            /// lookup happens only once per type.
            /// </summary>
            static FormatterCache()
            {
                var f = GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T));
                // On a null result, Formatter stays null and GetFormatter returns null for that
                // type.
                if (f != null)
                {
                    Formatter = (IMessagePackFormatter<T>)f;
                }
            }
        }
    }
}
