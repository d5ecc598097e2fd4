using System.Collections.Generic;
using Common;

namespace Models.Interface
{
    /// <summary>
    /// A board that is synced to the client by its SyncId, enumerating its cells as synced cells.
    /// </summary>
    public interface IClientSyncLineGrid : ILineGrid, IClientSyncObject, IEnumerable<IClientSyncLineCell>
    {
        /// <summary>
        /// The enumeration a foreach over the board takes.
        /// </summary>
        new IEnumerator<IClientSyncLineCell> GetEnumerator();
    }
}
