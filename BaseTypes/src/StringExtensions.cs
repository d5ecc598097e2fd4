/*
 * Substitutes placeholder keys in a string with the text of their mapped values, returning the
 * string unchanged when no map is given.
 */
using System.Collections.Generic;

namespace BaseTypes
{
    public static class StringExtensions
    {
        public static string ReplaceWithPlaceholders(this string str,
            Dictionary<string, object> placeholders = null)
        {
            if (placeholders != null)
            {
                // Replacements run in turn on the updated string, so a substituted value
                // containing a later key is replaced too.
                foreach (var placeholder in placeholders)
                {
                    str = str.Replace(placeholder.Key, placeholder.Value.ToString());
                }
            }

            return str;
        }
    }
}
