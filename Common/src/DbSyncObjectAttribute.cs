/*
 * Attribute for a class or property that names a table, a key list and a where clause; adding and
 * removing both start enabled.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DbSyncObjectAttribute : Attribute
    {
        private string _keys;
        public string Table { get; set; }
        /// <summary>
        /// Setting Keys also splits it on commas into KeysArray, so "a,b" gives two entries;
        /// KeysArray stays null until Keys is set.
        /// </summary>
        public string Keys { get { return _keys; } set { KeysArray = (_keys = value).Split(','); } }
        public string Where { get; set; }
        public string[] KeysArray { get; private set; }
        public bool EnabledAdd { get; set; }
        public bool EnabledRemove { get; set; }

        public DbSyncObjectAttribute()
        {
            EnabledAdd = true;
            EnabledRemove = true;
        }
    }
}
