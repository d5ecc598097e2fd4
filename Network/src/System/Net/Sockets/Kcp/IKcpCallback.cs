using System.Buffers;

namespace System.Net.Sockets.Kcp
{
    /// <summary>
    /// A pooled buffer can be longer than requested, so the valid length travels separately.
    /// </summary>
    public interface IKcpCallback
    {
        /// <summary>
        /// buffer with reserved bytes.
        /// </summary>
        /// <param name="buffer">means this buffer shouldn't be cached or async send.</param>
        void Output(IMemoryOwner<byte> buffer, int avalidLength);
    }
}
