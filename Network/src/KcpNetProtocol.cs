/*
 * Frames commands for the KCP client. Each message is a one-byte command id, a four-byte body
 * length, the body and a CRC32 of everything before it. Senders build the frame in a pooled buffer
 * and pass it to kcp.Send. ReceiveCommand takes the next whole message from KCP and checks its
 * length and checksum. It returns the body as a segment of a pooled array, which the caller must
 * return to the pool.
 */
using System;
using System.Net.Sockets.Kcp;
using Common;

namespace Network
{
    /// <summary>
    /// The ids are consecutive from 241 to 245 and IsValid checks only that range, so a new id
    /// outside it would be rejected.
    /// </summary>
    public static class KcpNetCommandId
    {
        public const byte Connect = 241;
        /// <summary>
        /// Ack 表示 UDP 通道已建立
        /// </summary>
        public const byte ConnectAck = 242;
        public const byte Transfer = 243;
        public const byte Heartbeat = 244;
        public const byte Disconnect = 245;

        public static bool IsValid(int id)
        {
            return id >= Connect && id <= Disconnect;
        }
    }

    public static class KcpNetProtocol
    {
        public static bool SendCommand(Kcp kcp, byte id)
        {
            var writer = new FastBinaryWriter { Buffer = Singleton<ByteArrayPool>.Instance.RentSegment(GetBufferSize(0)) };

            try
            {
                writer.Write(id);
                // The literal 0 is an int, so it takes four bytes as the body length, matching
                // GetBufferSize(0).
                writer.Write(0);

                // The checksum covers the id, length and body, that is, writer.Position bytes from
                // the start of the segment.
                var checkSum = Crc32.Compute(writer.Buffer.Array, writer.Buffer.Offset, writer.Position);
                writer.Write(checkSum);

                // A negative return from kcp.Send means KCP refused the data. The pooled buffer is
                // returned in either case.
                return kcp.Send(writer.Buffer) >= 0;
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(writer.Buffer);
            }
        }

        public static bool SendCommand(Kcp kcp, byte id, ref ArraySegment<byte> body)
        {
            var writer = new FastBinaryWriter { Buffer = Singleton<ByteArrayPool>.Instance.RentSegment(GetBufferSize(body.Count)) };

            try
            {
                writer.Write(id);
                writer.Write(body.Count);
                writer.Write(body);

                var checkSum = Crc32.Compute(writer.Buffer.Array, writer.Buffer.Offset, writer.Position);
                writer.Write(checkSum);

                return kcp.Send(writer.Buffer) >= 0;
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(writer.Buffer);
            }
        }

        public static bool ReceiveCommand(Kcp kcp, out int id, out ArraySegment<byte> body)
        {
            // TryRecv yields the next complete message or a null buffer, and the using disposes it
            // once its bytes have been copied.
            var (buffer, avalidLength) = kcp.TryRecv();
            using (buffer)
            {
                // Nine bytes is the smallest valid frame: an id and a length with an empty body,
                // plus the checksum.
                if (buffer != null && avalidLength >= GetBufferSize(0))
                {
                    var reader = new FastBinaryReader { Buffer = buffer.Memory.Span.ToArrayByPool() };

                    id = reader.ReadByte();

                    int bodySize = reader.ReadInt();
                    // Example: a 109-byte message allows a body of at most 100 bytes. A negative
                    // or larger length is rejected before any slicing.
                    if (bodySize < 0 || bodySize > avalidLength - GetBufferSize(0))
                    {
                        Singleton<ByteArrayPool>.Instance.Return(reader.Buffer);

                        Singleton<Logger>.Instance.LogError("Kcp command body size {0} is out of range!", bodySize);
                    }
                    else
                    {
                        if (bodySize > 0)
                        {
                            // The body segment points into the reader's own buffer. Reading into
                            // it moves the reader past the body so the checksum comes next, and on
                            // success the caller owns this array through body.
                            body = new ArraySegment<byte>(reader.Buffer.Array, reader.Buffer.Offset + reader.Position, bodySize);
                            reader.Read(body);
                        }
                        else
                            body = default;

                        // The checksum is recomputed over the 5 + bodySize bytes read so far and
                        // compared with the four bytes that follow.
                        if (Crc32.Compute(reader.Buffer.Array, reader.Buffer.Offset, reader.Position) == reader.ReadUInt())
                        {
                            return true;
                        }
                        else
                        {
                            Singleton<ByteArrayPool>.Instance.Return(reader.Buffer);

                            Singleton<Logger>.Instance.LogError("Kcp command crc32 checksum is an error!");
                        }
                    }
                }
            }

            id = 0;
            body = default;

            return false;
        }

        private static int GetBufferSize(int bodySize)
        {
            // 5 = id(1) + bodySize(4)
            // 4 = checksum
            return 5 + bodySize + 4;
        }
    }
}
