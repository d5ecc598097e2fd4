/*
 * Frames messages on a TCP stream as a 4-byte length prefix followed by the body, and reads them
 * back. SendBuffer writes the two parts in two writes. ReceiveBuffer fills exactly the prefix and
 * then exactly the body, looping because a read may return fewer bytes than asked. It returns a
 * default segment on end of stream or an out-of-range length.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Common;

namespace Network
{
    public static class TcpNetProtocol
    {
        /// <summary>
        /// Largest accepted body, 2 MiB, the same as NetPackage.MaxBufferSize.
        /// </summary>
        private const int MaxBodySize = 2097152;

        public static async Task SendBuffer(NetworkStream stream, ArraySegment<byte> buffer, CancellationToken token)
        {
            var sizeBytes = Singleton<ByteArrayPool>.Instance.RentSegment(4);
            try
            {
                FastBinaryConverter.ToBytes(buffer.Count, sizeBytes.Array, sizeBytes.Offset);
                await stream.WriteAsync(sizeBytes.Array, sizeBytes.Offset, sizeBytes.Count, token);
                await stream.WriteAsync(buffer.Array, buffer.Offset, buffer.Count, token);
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(sizeBytes);
            }
        }

        public static async Task<ArraySegment<byte>> ReceiveBuffer(NetworkStream stream, CancellationToken token)
        {
            var bodySizeBytes = Singleton<ByteArrayPool>.Instance.RentSegment(4);
            try
            {
                var offset = bodySizeBytes.Offset;
                // ReadAsync returns 0 at end of stream, which stops the loop, and the check below
                // then turns a partial prefix into a default result.
                while (offset < bodySizeBytes.Count)
                {
                    var readCount = await stream.ReadAsync(
                        bodySizeBytes.Array, offset, bodySizeBytes.Count - offset, token);
                    if (readCount <= 0)
                    {
                        break;
                    }

                    offset += readCount;
                }

                if (offset != bodySizeBytes.Count)
                {
                    return default;
                }


                var bodySize = System.BitConverter.ToInt32(bodySizeBytes.Array, 0);
                // Zero, negative or over-limit lengths are refused before any body is rented.
                // Example: a length of 30 rents a 30-byte segment and reads until all 30 bytes
                // arrive.
                if (bodySize <= 0 || bodySize > MaxBodySize)
                {
                    return default;
                }


                var bodyBytes = Singleton<ByteArrayPool>.Instance.RentSegment(bodySize);
                offset = bodyBytes.Offset;
                while (offset < bodyBytes.Count)
                {
                    var readCount = await stream.ReadAsync(
                        bodyBytes.Array, offset, bodyBytes.Count - offset, token);
                    if (readCount <= 0)
                    {
                        break;
                    }

                    offset += readCount;
                }

                if (offset != bodyBytes.Count)
                {
                    return default;
                }

                // The body is a rented pooled segment, and the caller must return it to
                // ByteArrayPool.
                return bodyBytes;
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(bodySizeBytes);
            }
        }
    }
}
