/*
 * Packs primitive values, decimals and length-prefixed strings into byte arrays and reads them
 * back by reinterpreting memory through pointers, in the running machine's native byte order. The
 * static converter does the bounds-checked work. Each type has a plain overload plus one that also
 * reports the byte count through an out parameter. The reader and writer structs wrap an
 * ArraySegment and a Position, call those size-reporting overloads at Buffer.Offset + Position,
 * and advance Position by the reported size, so values written in sequence read back in the same
 * order as the same values.
 */
using System;

namespace Common
{
    public static class FastBinaryConverter
    {
        /// <summary>
        /// Throws unless the whole span from offset to offset + size lies inside the array, and
        /// also throws for a negative size. The sum is taken in long so that, for example, offset
        /// int.MaxValue with size 4 is rejected instead of wrapping to a negative int and passing
        /// the check. With array length 10, offset 8 and size 4, 12 &gt; 10 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static void CheckRange(byte[] bytes, int offset, long size)
        {
            if (bytes == null)
                throw new ArgumentNullException(nameof(bytes));
            if (offset < 0 || size < 0 || (long)offset + size > bytes.Length)
                throw new ArgumentOutOfRangeException(nameof(offset));
        }

        public static unsafe bool ToBoolean(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            // Pinning stops the garbage collector from moving the array while the raw pointer is
            // in use, and the pin ends when the block exits.
            fixed (byte* ptr = bytes)
            {
                // Any non-zero byte reads as true, not just 1.
                return ptr[offset] != 0;
            }
        }

        /// <summary>
        /// Size-reporting overloads like this one let FastBinaryReader and FastBinaryWriter advance
        /// their Position by the exact number of bytes consumed or produced, without a separate
        /// per-type size table.
        /// </summary>
        public static bool ToBoolean(byte[] bytes, int offset, out int size)
        {
            size = 1;
            return ToBoolean(bytes, offset);
        }

        public static unsafe byte ToByte(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            fixed (byte* ptr = bytes)
            {
                return ptr[offset];
            }
        }

        public static byte ToByte(byte[] bytes, int offset, out int size)
        {
            size = 1;
            return ToByte(bytes, offset);
        }

        public static unsafe sbyte ToSByte(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            fixed (byte* ptr = bytes)
            {
                // Reinterprets the byte as two's complement, so 0xFF reads as -1 and 0x80 as -128.
                return *(sbyte*)(ptr + offset);
            }
        }

        public static sbyte ToSByte(byte[] bytes, int offset, out int size)
        {
            size = 1;
            return ToSByte(bytes, offset);
        }

        public static unsafe char ToChar(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                // Reads one UTF-16 code unit from two bytes in native order; on a little-endian
                // machine the bytes 41 00 give 'A'.
                return (char)*(ushort*)(ptr + offset);
            }
        }

        public static char ToChar(byte[] bytes, int offset, out int size)
        {
            size = 2;
            return ToChar(bytes, offset);
        }

        public static unsafe short ToShort(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                // Unaligned offsets are read directly through the pointer. The bytes FF FF read as
                // -1 here and as 65535 through ToUShort.
                return *(short*)(ptr + offset);
            }
        }

        public static short ToShort(byte[] bytes, int offset, out int size)
        {
            size = 2;
            return ToShort(bytes, offset);
        }

        public static unsafe ushort ToUShort(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                return *(ushort*)(ptr + offset);
            }
        }

        public static ushort ToUShort(byte[] bytes, int offset, out int size)
        {
            size = 2;
            return ToUShort(bytes, offset);
        }

        public static unsafe int ToInt(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                // On a little-endian machine the bytes 04 03 02 01 at the offset give 0x01020304.
                return *(int*)(ptr + offset);
            }
        }

        public static int ToInt(byte[] bytes, int offset, out int size)
        {
            size = 4;
            return ToInt(bytes, offset);
        }

        public static unsafe uint ToUInt(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                return *(uint*)(ptr + offset);
            }
        }

        public static uint ToUInt(byte[] bytes, int offset, out int size)
        {
            size = 4;
            return ToUInt(bytes, offset);
        }

        public static unsafe long ToLong(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                return *(long*)(ptr + offset);
            }
        }

        public static long ToLong(byte[] bytes, int offset, out int size)
        {
            size = 8;
            return ToLong(bytes, offset);
        }

        public static unsafe ulong ToULong(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                // Reading through a long pointer and casting keeps all 64 bits, so eight 0xFF
                // bytes give ulong.MaxValue.
                return (ulong)*(long*)(ptr + offset);
            }
        }

        public static ulong ToULong(byte[] bytes, int offset, out int size)
        {
            size = 8;
            return ToULong(bytes, offset);
        }

        public static unsafe float ToFloat(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                // Copies the raw IEEE 754 bits with no numeric conversion, so the value
                // round-trips exactly with ToBytes(float).
                return *(float*)(ptr + offset);
            }
        }

        public static float ToFloat(byte[] bytes, int offset, out int size)
        {
            size = 4;
            return ToFloat(bytes, offset);
        }

        public static unsafe double ToDouble(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                return *(double*)(ptr + offset);
            }
        }

        public static double ToDouble(byte[] bytes, int offset, out int size)
        {
            size = 8;
            return ToDouble(bytes, offset);
        }

        /// <summary>
        /// Uses the 16-byte in-memory layout of System.Decimal, so the bytes must come from
        /// ToBytes(decimal) or the same layout to read back as the same value.
        /// </summary>
        public static unsafe decimal ToDecimal(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 16);
            fixed (byte* ptr = bytes)
            {
                return *(decimal*)(ptr + offset);
            }
        }

        public static decimal ToDecimal(byte[] bytes, int offset, out int size)
        {
            size = 16;
            return ToDecimal(bytes, offset);
        }

        /// <summary>
        /// Reads a 4-byte native-order count of UTF-16 code units followed by that many two-byte
        /// chars; "ab" occupies 4 + 2 * 2 = 8 bytes. The prefix is range-checked first, then the
        /// character data.
        /// </summary>
        public static unsafe string ToString(byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                var cptr = ptr + offset;
                var count = *(int*)cptr;
                // The character data can be checked only once the count is known. A negative count
                // makes the size negative and throws, and 2L keeps a huge count from overflowing
                // int.
                CheckRange(bytes, offset + 4, 2L * count);
                // A zero count returns an empty string.
                return new string((char*)(cptr + 4), 0, count);
            }
        }

        public static string ToString(byte[] bytes, int offset, out int size)
        {
            var value = ToString(bytes, offset);
            // Recomputes the byte count from the decoded length, which equals the stored count, so
            // a reader advances past both the prefix and the characters.
            size = 4 + value.Length * 2;
            return value;
        }

        /// <summary>
        /// Writes the bool's single byte as the runtime stores it. ToBoolean treats any non-zero
        /// byte as true, so the round trip holds.
        /// </summary>
        public static unsafe void ToBytes(bool value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            fixed (byte* ptr = bytes)
            {
                *(bool*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(bool value, byte[] bytes, int offset, out int size)
        {
            size = 1;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(byte value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            fixed (byte* ptr = bytes)
            {
                ptr[offset] = value;
            }
        }

        public static void ToBytes(byte value, byte[] bytes, int offset, out int size)
        {
            size = 1;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(sbyte value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 1);
            fixed (byte* ptr = bytes)
            {
                *(sbyte*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(sbyte value, byte[] bytes, int offset, out int size)
        {
            size = 1;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(char value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                *(char*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(char value, byte[] bytes, int offset, out int size)
        {
            size = 2;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(short value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                *(short*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(short value, byte[] bytes, int offset, out int size)
        {
            size = 2;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(ushort value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 2);
            fixed (byte* ptr = bytes)
            {
                *(ushort*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(ushort value, byte[] bytes, int offset, out int size)
        {
            size = 2;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(int value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                *(int*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(int value, byte[] bytes, int offset, out int size)
        {
            size = 4;
            ToBytes(value, bytes, offset);
        }

        /// <summary>
        /// Stores the uint by reinterpreting it as int, which keeps the bit pattern: 0xFFFFFFFF is
        /// written as four 0xFF bytes and ToUInt reads back 4294967295.
        /// </summary>
        public static unsafe void ToBytes(uint value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                *(int*)(ptr + offset) = (int)value;
            }
        }

        public static void ToBytes(uint value, byte[] bytes, int offset, out int size)
        {
            size = 4;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(long value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                *(long*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(long value, byte[] bytes, int offset, out int size)
        {
            size = 8;
            ToBytes(value, bytes, offset);
        }

        /// <summary>
        /// The cast to long keeps all 64 bits unchanged, so ToULong reads back the same value.
        /// </summary>
        public static unsafe void ToBytes(ulong value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                *(long*)(ptr + offset) = (long)value;
            }
        }

        public static void ToBytes(ulong value, byte[] bytes, int offset, out int size)
        {
            size = 8;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(float value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4);
            fixed (byte* ptr = bytes)
            {
                *(float*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(float value, byte[] bytes, int offset, out int size)
        {
            size = 4;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(double value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 8);
            fixed (byte* ptr = bytes)
            {
                *(double*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(double value, byte[] bytes, int offset, out int size)
        {
            size = 8;
            ToBytes(value, bytes, offset);
        }

        public static unsafe void ToBytes(decimal value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 16);
            fixed (byte* ptr = bytes)
            {
                *(decimal*)(ptr + offset) = value;
            }
        }

        public static void ToBytes(decimal value, byte[] bytes, int offset, out int size)
        {
            size = 16;
            ToBytes(value, bytes, offset);
        }

        /// <summary>
        /// Writes the layout that ToString reads: the length as a 4-byte int, then each char as two
        /// bytes, with a local pointer advancing 2 bytes per char. The whole 4 + 2 * Length span is
        /// checked before anything is written, so an array that is too short is left untouched.
        /// </summary>
        public static unsafe void ToBytes(string value, byte[] bytes, int offset = 0)
        {
            CheckRange(bytes, offset, 4 + 2L * value.Length);
            fixed (byte* ptr = bytes)
            {
                var cptr = ptr + offset;
                *(int*)cptr = value.Length;
                cptr += 4;
                // Copying char by char from the string indexer writes UTF-16 code units, so a
                // surrogate pair is stored as two units and reads back intact.
                for (var index = 0; index < value.Length; index++)
                {
                    *(char*)cptr = value[index];
                    cptr += 2;
                }
            }
        }

        public static void ToBytes(string value, byte[] bytes, int offset, out int size)
        {
            // This size matches what ToString(byte[], int, out int) later reports for the same
            // string, which keeps writer and reader positions in step.
            size = 4 + value.Length * 2;
            ToBytes(value, bytes, offset);
        }
    }

    /// <summary>
    /// Because this is a mutable struct, a copy has its own Position, and successive reads advance
    /// only when they go through one variable rather than a copy or a readonly field. Offsets
    /// passed to the converter are absolute within Buffer.Array, and range checks cover the whole
    /// array rather than Buffer.Count.
    /// </summary>
    public struct FastBinaryReader
    {
        /// <summary>
        /// Relative to the start of the segment, not to the array.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Buffer.Array is the array actually read; the typed reads do not consult Buffer.Count.
        /// </summary>
        public ArraySegment<byte> Buffer { get; set; }

        public bool ReadBoolean()
        {
            // Position moves only after the converter returns, so a read that throws leaves
            // Position where it was.
            var value = FastBinaryConverter.ToBoolean(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public byte ReadByte()
        {
            var value = FastBinaryConverter.ToByte(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public sbyte ReadSByte()
        {
            var value = FastBinaryConverter.ToSByte(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public char ReadChar()
        {
            var value = FastBinaryConverter.ToChar(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public short ReadShort()
        {
            var value = FastBinaryConverter.ToShort(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public ushort ReadUShort()
        {
            var value = FastBinaryConverter.ToUShort(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public int ReadInt()
        {
            var value = FastBinaryConverter.ToInt(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public uint ReadUInt()
        {
            var value = FastBinaryConverter.ToUInt(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public long ReadLong()
        {
            var value = FastBinaryConverter.ToLong(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public ulong ReadULong()
        {
            var value = FastBinaryConverter.ToULong(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public float ReadFloat()
        {
            var value = FastBinaryConverter.ToFloat(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public double ReadDouble()
        {
            var value = FastBinaryConverter.ToDouble(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        public decimal ReadDecimal()
        {
            var value = FastBinaryConverter.ToDecimal(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        /// <summary>
        /// Consumes the 4-byte prefix plus two bytes per char in one step.
        /// </summary>
        public string ReadString()
        {
            var value = FastBinaryConverter.ToString(Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
            return value;
        }

        /// <summary>
        /// Fills the whole destination segment with buffer.Count bytes taken from the current
        /// position.
        /// </summary>
        public void Read(ArraySegment<byte> buffer)
        {
            Read(buffer.Array, buffer.Offset, buffer.Count);
        }

        public void Read(byte[] buffer)
        {
            Read(buffer, 0, buffer.Length);
        }

        public void Read(byte[] buffer, int offset, int size)
        {
            // Array.Copy throws if either range falls outside its array, and Position then stays
            // unchanged.
            Array.Copy(Buffer.Array, Buffer.Offset + Position, buffer, offset, size);
            Position += size;
        }
    }

    /// <summary>
    /// Has the same structure and copy semantics as FastBinaryReader. Values written here and then
    /// read by a reader over the same bytes, in the same order, come back unchanged.
    /// </summary>
    public struct FastBinaryWriter
    {
        public int Position { get; set; }

        public ArraySegment<byte> Buffer { get; set; }

        public void Write(bool value)
        {
            // The converter reports how many bytes it wrote, and Position advances by exactly that
            // amount.
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(byte value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(sbyte value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(char value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(short value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(ushort value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(int value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(uint value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(long value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(ulong value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(float value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(double value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(decimal value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        /// <summary>
        /// Advances by 4 + 2 * value.Length bytes, for example 10 bytes for "abc".
        /// </summary>
        public void Write(string value)
        {
            FastBinaryConverter.ToBytes(value, Buffer.Array, Buffer.Offset + Position, out var size);
            Position += size;
        }

        public void Write(ArraySegment<byte> buffer)
        {
            Write(buffer.Array, buffer.Offset, buffer.Count);
        }

        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        public void Write(byte[] buffer, int offset, int size)
        {
            // Copies size bytes from the source into the segment at the current position. Spans
            // out of range throw from Array.Copy before Position moves.
            Array.Copy(buffer, offset, Buffer.Array, Buffer.Offset + Position, size);
            Position += size;
        }
    }
}
