using System;
using System.ComponentModel;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Values must be non-null. NotifyAdd subscribes to each value's PropertyChanged.
    /// </summary>
    [MessagePackObject]
    public partial class LongKeySyncDictionary<TValue> : SyncDictionary<long, TValue>, ILongKeySyncDictionary where TValue : INotifyPropertyChanged
    {
    }
}
