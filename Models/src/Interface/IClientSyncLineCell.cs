using System.ComponentModel;
using Common;

namespace Models.Interface
{
    /// <summary>
    /// A board cell that is also synced to the client by its SyncId.
    /// </summary>
    public interface IClientSyncLineCell : ILineCell, IClientSyncObject
    {
        /// <summary>
        /// One event for both bases, which each declare it.
        /// </summary>
        new event PropertyChangedEventHandler PropertyChanged;
    }
}
