/*
 * Contract for a change-notifying object that exposes an integer DbHashCode.
 */
using System.ComponentModel;

namespace Common
{
    public interface IDbSyncObject : INotifyPropertyChanged
    {
        int DbHashCode { get; }
    }
}
