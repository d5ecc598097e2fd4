/*
 * Converts IClientSyncObject values to byte arrays and back; implementations choose the encoding.
 */
using Common;
namespace Models
{
    public interface IClientSyncObjectSerializer
    {
        byte[] Serialize(IClientSyncObject syncObject);
        IClientSyncObject Deserialize(byte[] bytes);
    }
}
