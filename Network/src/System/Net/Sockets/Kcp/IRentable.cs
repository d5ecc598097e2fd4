/*
 * Supplies byte buffers of a requested length as disposable IMemoryOwner instances.
 */
using System.Buffers;

namespace System.Net.Sockets.Kcp
{
    public interface IRentable
    {
        IMemoryOwner<byte> RentBuffer(int length);
    }
}
