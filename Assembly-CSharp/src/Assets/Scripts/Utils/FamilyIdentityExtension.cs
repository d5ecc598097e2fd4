/*
 * Returns the configured display name for a FamilyIdentity value by indexing the string array with
 * the value's integer; any other IConvertible type returns an empty string.
 */
using System;
using Common;
using Models;

namespace Assets.Scripts.Utils
{
    public static class FamilyIdentityExtension
    {
        public static string GetDisplayName<T>(this T e) where T : IConvertible
        {
            var result = string.Empty;
            if (e is FamilyIdentity identity)
                result = Singleton<ConfigManager>.Instance.Get<string[]>("FamilyIdentityDisplayName.json")[(int)identity];
            return result;
        }
    }
}
