/*
 * Encodes a string into a pooled byte array and returns a segment that covers only the bytes
 * written, for the caller to return to the pool.
 */
using System;
using System.Text;

namespace Common
{
    public static class EncodingExtensions
    {
        public static ArraySegment<byte> GetBytesByPool(this Encoding encoding, string s)
        {
            var buffer = Singleton<ByteArrayPool>.Instance.Rent(encoding.GetByteCount(s));
            return buffer.AsSegment(0, encoding.GetBytes(s, 0, s.Length, buffer, 0));
        }
    }
}
