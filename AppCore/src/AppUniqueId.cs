/*
 * Provides a per-install identifier stored in PlayerPrefs under the key AppUniqueId, generating a
 * random GUID the first time none is stored.
 */
using System;
using UnityEngine;

namespace AppCore
{
    // 应用唯一标识
    public static class AppUniqueId
    {
        // 值，首次获取值时，会尝试自动加载或生成
        public static string Value
        {
            get
            {
                if (string.IsNullOrEmpty(_value))
                {
                    _value = PlayerPrefs.GetString(nameof(AppUniqueId), default);

                    if (string.IsNullOrEmpty(_value))
                    {
                        // Format "N" gives 32 hex digits with no hyphens.
                        _value = Guid.NewGuid().ToString("N");
                        PlayerPrefs.SetString(nameof(AppUniqueId), _value);
                    }
                }

                return _value;
            }
            set
            {
                // Setting null or empty clears only the cached value. PlayerPrefs keeps the old
                // id, so the next read loads it again.
                if(_value != value)
                {
                    _value = value;
                    if(!string.IsNullOrEmpty(_value))
                    {
                        PlayerPrefs.SetString(nameof(AppUniqueId), _value);
                    }
                }
            }
        }

        private static string _value;
    }
}
