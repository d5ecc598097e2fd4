/*
 * Turns message structs into MessagePack bytes and back. Serialize writes into a 2 MiB pooled
 * scratch buffer. It then copies only the written bytes into a right-sized pooled array, which the
 * caller must return to ByteArrayPool.
 */
using System;
using System.IO;
using System.Threading;
using Common;
using MessagePack;

namespace Network
{
    public static class NetMessageSerializer
    {
        public const int MaxBufferSize = 2 * 1024 * 1024;
        
        public static ArraySegment<byte> Serialize<T>(ref T message) where T : struct
        {
            var buffer = ByteArrayPool.Instance.RentSegment(MaxBufferSize);
            
            try
            {
                // The stream wraps a fixed array and cannot grow, so a message larger than
                // MaxBufferSize fails to serialize.
                using (var stream = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count))
                {
                    MessagePackSerializer.Serialize(stream, message, cancellationToken: CancellationToken.None);
                    return buffer.AsSpan(0, (int)stream.Position).ToArrayByPool();
                }
            }
            finally
            {
                ByteArrayPool.Instance.Return(buffer);
            }
        }

        public static T Deserialize<T>(ArraySegment<byte> bytes) where T : struct
        {
            return MessagePackSerializer.Deserialize<T>(bytes, cancellationToken: CancellationToken.None);
        }
    }
}
