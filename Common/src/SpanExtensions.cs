/*
 * Copies the bytes into a segment rented from the ByteArrayPool singleton and returns it. CopyTo
 * throws if the segment is shorter than the span.
 */
using System;

namespace Common
{
    public static class SpanExtensions
    {
        public static ArraySegment<byte> ToArrayByPool(this Span<byte> span)
        {
            var segment = Singleton<ByteArrayPool>.Instance.RentSegment(span.Length);
            span.CopyTo(segment);
            return segment;
        }
    }
}
