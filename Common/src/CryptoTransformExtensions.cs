/*
 * Encrypts or decrypts a buffer block by block through an ICryptoTransform and writes the result
 * into a pooled output segment, which the caller then owns. A trailing partial block is copied
 * into a pooled scratch block, zero-padded, and transformed as one full block.
 */
using System;
using System.Security.Cryptography;

namespace Common
{
    public static class CryptoTransformExtensions
    {
        public static ArraySegment<byte> TransformFinalBlockByPool(this ICryptoTransform transform, byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // With InputBlockSize 16 and inputCount 40, count is 2 full blocks and remainder is 8,
            // so outputBlockCount becomes 3 and the last 8 bytes start at inputOffset + 32.
            int count = inputCount / transform.InputBlockSize;
            int outputBlockCount = count;
            int remainder = inputCount % transform.InputBlockSize;
            byte[] block = null;
            ArraySegment<byte> output = new ArraySegment<byte>();

            try
            {
                if (remainder > 0)
                {
                    outputBlockCount++;

                    // 拷贝余数
                    block = Singleton<ByteArrayPool>.Instance.Rent(transform.InputBlockSize);
                    int remainderOffset = inputOffset + inputCount - remainder;
                    Array.Copy(inputBuffer, remainderOffset, block, 0, remainder);
                    // Zero-fills the scratch block past the remainder so those bytes are zero
                    // rather than whatever the rented array held.
                    Array.Clear(block, remainder, transform.InputBlockSize - remainder);
                }

                output = Singleton<ByteArrayPool>.Instance.RentSegment(outputBlockCount * transform.OutputBlockSize);

                for (int j = 0; j < count; ++j)
                {
                    transform.TransformBlock(inputBuffer, inputOffset + j * transform.InputBlockSize, transform.InputBlockSize, output.Array, j * transform.OutputBlockSize);
                }

                // 处理余数
                if (remainder > 0)
                {
                    transform.TransformBlock(block, 0, transform.InputBlockSize, output.Array, count * transform.OutputBlockSize);
                }

                return output;
            }
            catch
            {
                // On failure the output segment is given back before the exception is rethrown,
                // while the scratch block is returned in finally on every path.
                if (output.Array != null)
                {
                    Singleton<ByteArrayPool>.Instance.Return(output);
                }

                throw;
            }
            finally
            {
                if (block != null)
                {
                    Singleton<ByteArrayPool>.Instance.Return(block);
                }
            }
        }
    }
}
