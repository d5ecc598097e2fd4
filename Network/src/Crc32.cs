namespace Network
{
    /// <summary>
    /// CRC-32 (IEEE) of the KCP command frames.
    /// </summary>
    public static class Crc32
    {
        public static uint Compute(byte[] buffer, int offset, int count)
        {
            return System.IO.Hashing.Crc32.HashToUInt32(new System.ReadOnlySpan<byte>(buffer, offset, count));
        }
    }
}
