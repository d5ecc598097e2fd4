/*
 * Casts an IList back to SyncList or SyncIndexer with as, which yields null when the list is not
 * that concrete type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Common
{
    public static class IListExtensions
    {
        public static SyncList<T> AsSyncList<T>(this IList<T> list)
            where T : INotifyPropertyChanged
        {
            return list as SyncList<T>;
        }

        public static SyncIndexer<T> AsSyncIndexer<T>(this IList<T> list)
            where T : INotifyPropertyChanged
        {
            return list as SyncIndexer<T>;
        }
    }
}
