/*
 * Contract for a change-notifying object with a settable SyncId and a read-only UserId.
 */
using System.ComponentModel;

namespace Common
{
    public interface IClientSyncObject : INotifyPropertyChanged
    {
        long SyncId { get; set; }
        int UserId { get; }
    }
}
