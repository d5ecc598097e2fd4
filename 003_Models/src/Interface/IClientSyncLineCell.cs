using Common;

namespace Models.Interface
{
    /// <summary>
    /// A board cell that is also synced to the client by its SyncId.
    /// </summary>
    public interface IClientSyncLineCell : ILineCell, IClientSyncObject
    {
    }
}
