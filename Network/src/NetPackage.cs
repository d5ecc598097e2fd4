/*
 * Builds and parses the packets exchanged over the network: a header of a ushort message id, an
 * int user id and an int body length, written by BinaryWriter, followed by a MessagePack body.
 * Senders call a ToBytes overload. It encodes into a pooled array, optionally encrypts it with the
 * shared static Rijndael instance, passes the result to a callback and then returns the pooled
 * arrays. Receivers call FromBytes, which decrypts or copies the input into a package-owned pooled
 * array and reads the header. Message ids and types map to each other through NetMessageManager.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Common;
using MessagePack;

namespace Network
{
    public struct NetPackage : IDisposable
    {
        /// <summary>
        /// One cipher instance is shared by all packages and threads, and each Encrypt or Decrypt
        /// call creates its own transform from it. Zero padding fills the last block with zeros.
        /// Decoding tolerates this because the body length comes from the header, not from the
        /// array length.
        /// </summary>
        private static readonly RijndaelManaged _rijndaelManaged = new RijndaelManaged
        {
            Key = Encoding.ASCII.GetBytes("REPLACE_WITH_32_BYTE_SECRET_KEY!"),
            Mode = CipherMode.ECB,
            Padding = PaddingMode.Zeros,
        };

        /// <summary>
        /// Size of the scratch buffer rented for each encode (2 MiB). The MemoryStream over it
        /// cannot grow, so a message that would overflow it makes Encode throw, log and return
        /// false.
        /// </summary>
        public const int MaxBufferSize = 2097152;

        /// <summary>
        /// Replaces the key on the shared cipher, so it affects every later Encrypt and Decrypt
        /// call on all packages.
        /// </summary>
        public static byte[] Key
        {
            get => _rijndaelManaged.Key;
            set => _rijndaelManaged.Key = value;
        }

        public ushort Id { get; private set; }

        /// <summary>
        /// Set by ToBytes before encoding and read back from the header by Decode. The public
        /// Encode() rewrites it into an existing buffer.
        /// </summary>
        public int UserId { get; set; }

        public Type MessageType { get; private set; }

        /// <summary>
        /// The whole package buffer, header plus body, rented from ByteArrayPool. Assigning a
        /// different segment returns the old one to the pool, so the package owns at most one array
        /// at a time. Because NetPackage is a struct, copies share that array, and disposing any
        /// copy returns it while the others still point at it.
        /// </summary>
        public ArraySegment<byte> Bytes
        {
            get => _bytes;
            private set
            {
                if (_bytes != value)
                {
                    if (_bytes.Array != null)
                    {
                        Singleton<ByteArrayPool>.Instance.Return(_bytes);
                    }

                    _bytes = value;
                }
            }
        }

        private ArraySegment<byte> _bytes;

        /// <summary>
        /// View into Bytes covering only the MessagePack body. It has no array of its own and is
        /// invalid once Bytes is returned.
        /// </summary>
        public ArraySegment<byte> MessageBytes { get; private set; }

        /// <summary>
        /// Assigning default goes through the Bytes setter, which returns the current array to the
        /// pool. A second call does nothing because the array is then null.
        /// </summary>
        public void Dispose()
        {
            Bytes = default;
        }

        /// <summary>
        /// Yields default(T) when the package has no type or body, for example after a failed
        /// Encode.
        /// </summary>
        public T GetMessage<T>() where T : struct
        {
            if (MessageType != null && MessageBytes.Array != null)
            {
                return MessagePackSerializer.Deserialize<T>(MessageBytes);
            }

            return default;
        }

        /// <summary>
        /// Overwrites the first six bytes of Bytes with Id and UserId in place, leaving the length
        /// field and body untouched, so a decoded package can be stamped with another user id.
        /// Needs a non-null Bytes.
        /// </summary>
        public void Encode()
        {
            using (var memory = new MemoryStream(Bytes.Array, Bytes.Offset, Bytes.Count))
            using (var writer = new BinaryWriter(memory))
            {
                writer.Write(Id);
                writer.Write(UserId);
            }
        }

        /// <summary>
        /// The output is a new pooled array from TransformFinalBlockByPool, and the caller must
        /// return it to ByteArrayPool. On any exception the method logs, yields default and returns
        /// false. With 16-byte blocks, a 30-byte package becomes 32 bytes.
        /// </summary>
        public static bool Encrypt(ArraySegment<byte> inBytes, out ArraySegment<byte> outBytes)
        {
            try
            {
                using (var transform = _rijndaelManaged.CreateEncryptor())
                {
                    outBytes = transform.TransformFinalBlockByPool(inBytes.Array, inBytes.Offset, inBytes.Count);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }

            outBytes = default;
            return false;
        }

        /// <summary>
        /// Mirror of Encrypt. The pooled output keeps any zero padding at its end, which Decode
        /// ignores by reading the body length from the header.
        /// </summary>
        public static bool Decrypt(ArraySegment<byte> inBytes, out ArraySegment<byte> outBytes)
        {
            try
            {
                using (var transform = _rijndaelManaged.CreateDecryptor())
                {
                    outBytes = transform.TransformFinalBlockByPool(inBytes.Array, inBytes.Offset, inBytes.Count);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }

            outBytes = default;
            return false;
        }

        /// <summary>
        /// The Action-based overloads wrap the callback in a Func that returns true, so the Func
        /// overload does all the work and the bool is discarded.
        /// </summary>
        public static void ToBytes<T>(T message,
            int userId, bool encrypt, Action<ArraySegment<byte>> callback)
            where T : struct
        {
            ToBytes(ref message, userId, encrypt, callback);
        }

        public static void ToBytes<T>(ref T message,
            int userId, bool encrypt, Action<ArraySegment<byte>> callback)
            where T : struct
        {
            ToBytes(ref message, userId, encrypt, bytes =>
            {
                callback(bytes);
                return true;
            });
        }

        public static TResult ToBytes<T, TResult>(T message,
            int userId, bool encrypt, Func<ArraySegment<byte>, TResult> callback)
            where T : struct
        {
            return ToBytes(ref message, userId, encrypt, callback);
        }

        /// <summary>
        /// The callback sees the bytes only while it runs. Afterwards the encrypted copy is
        /// returned to the pool and package.Dispose returns the plain buffer, so anything kept must
        /// be copied. If encoding or encryption fails, the callback is not called and
        /// default(TResult) is returned. The finally also runs when the callback throws.
        /// </summary>
        public static TResult ToBytes<T, TResult>(ref T message,
            int userId, bool encrypt, Func<ArraySegment<byte>, TResult> callback)
            where T : struct
        {
            // UserId must be set before Encode, which writes it into the header.
            var package = new NetPackage
            {
                UserId = userId,
            };
            try
            {
                if (package.Encode(ref message))
                {
                    if (encrypt)
                    {
                        if (Encrypt(package.Bytes, out var bytes))
                        {
                            try
                            {
                                return callback(bytes);
                            }
                            finally
                            {
                                Singleton<ByteArrayPool>.Instance.Return(bytes);
                            }
                        }
                    }
                    else
                    {
                        return callback(package.Bytes);
                    }
                }

                return default;
            }
            finally
            {
                package.Dispose();
            }
        }

        public static void ToBytes(Type messageType,
            ref ArraySegment<byte> messageBytes, int userId, bool encrypt, Action<ArraySegment<byte>> callback)
        {
            ToBytes(messageType, ref messageBytes, userId, encrypt, bytes =>
            {
                callback(bytes);
                return true;
            });
        }

        /// <summary>
        /// Same flow as the generic overload, but the body is already serialized. messageBytes is
        /// copied in as-is with its Count as the length field, and messageType only chooses the id.
        /// </summary>
        public static TResult ToBytes<TResult>(Type messageType,
            ref ArraySegment<byte> messageBytes, int userId, bool encrypt, Func<ArraySegment<byte>, TResult> callback)
        {
            var package = new NetPackage
            {
                UserId = userId,
            };
            try
            {
                if (package.Encode(messageType, ref messageBytes))
                {
                    if (encrypt)
                    {
                        if (Encrypt(package.Bytes, out var bytes))
                        {
                            try
                            {
                                return callback(bytes);
                            }
                            finally
                            {
                                Singleton<ByteArrayPool>.Instance.Return(bytes);
                            }
                        }
                    }
                    else
                    {
                        return callback(package.Bytes);
                    }
                }

                return default;
            }
            finally
            {
                package.Dispose();
            }
        }

        /// <summary>
        /// Both branches give the package its own pooled array, so the caller's bytes may be
        /// returned to the pool right after this call, as the receive loops do. On success the
        /// caller owns the package and must dispose it. On failure the array has already been
        /// returned.
        /// </summary>
        public static bool FromBytes(
            ref ArraySegment<byte> bytes, bool decrypt, out NetPackage package)
        {
            ArraySegment<byte> tempBytes;
            if (decrypt)
            {
                if (!Decrypt(bytes, out tempBytes))
                {
                    package = default;
                    return false;
                }
            }
            else
            {
                tempBytes = bytes.AsSpan().ToArrayByPool();
            }

            package = new NetPackage
            {
                Bytes = tempBytes
            };
            // Decode fails when the header cannot be read or the length field reaches outside the
            // array, such as a negative size or one past the end, because the ArraySegment
            // constructor throws and Decode catches it.
            if (package.Decode())
            {
                return true;
            }

            package.Dispose();
            return false;
        }

        /// <summary>
        /// Wraps an already-serialized body under the given id with UserId 0. If Encode fails, the
        /// package has Id and MessageType but default Bytes, so GetMessage returns default. The
        /// caller must dispose the result.
        /// </summary>
        public static NetPackage FromMessageBytes(ushort id, ArraySegment<byte> messageBytes)
        {
            var type = Singleton<NetMessageManager>.Instance.GetTypeById(id);
            var package = new NetPackage();
            package.Encode(type, ref messageBytes);
            return package;
        }


        private bool Encode<T>(ref T message)
            where T : struct
        {
            MessageType = message.GetType();
            Id = Singleton<NetMessageManager>.Instance.GetIdByType(MessageType);
            var buffer = Singleton<ByteArrayPool>.Instance.RentSegment(MaxBufferSize);
            try
            {
                using (var memory = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count))
                using (var writer = new BinaryWriter(memory))
                {
                    writer.Write(Id);
                    writer.Write(UserId);
                    var sizePosition = memory.Position;
                    // Placeholder for the body length, which is known only after serialization and
                    // is patched in below.
                    writer.Write((int)0);
                    var messageStartPosition = memory.Position;
                    MessagePackSerializer.Serialize(memory, message);
                    // Example: a 20-byte body starts at position 10, after 2+4+4 header bytes, so
                    // messageSize is 20 and endPosition is 30.
                    var messageSize = memory.Position - messageStartPosition;
                    var endPosition = memory.Position;

                    // Seeks back to the placeholder and overwrites it. The writer shares the
                    // stream, so it writes at the new position.
                    memory.Position = sizePosition;
                    writer.Write((int)messageSize);

                    // Copies only the used bytes out of the scratch buffer into a right-sized
                    // pooled array, so the scratch buffer can be returned in finally.
                    Bytes = buffer.AsSpan(0, (int)endPosition).ToArrayByPool();
                    var bytes = Bytes;
                    // Points at the body inside the copy, for example offset 10 and count 20 in
                    // the case above.
                    MessageBytes = new ArraySegment<byte>(bytes.Array, (int)messageStartPosition, (int)messageSize);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }
            finally
            {
                // Runs on success too, so the scratch buffer is never kept.
                Singleton<ByteArrayPool>.Instance.Return(buffer);
            }

            return false;
        }

        private bool Encode(Type messageType, ref ArraySegment<byte> messageBytes)
        {
            MessageType = messageType;
            Id = Singleton<NetMessageManager>.Instance.GetIdByType(MessageType);
            var buffer = Singleton<ByteArrayPool>.Instance.RentSegment(MaxBufferSize);
            try
            {
                using (var memory = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count))
                using (var writer = new BinaryWriter(memory))
                {
                    writer.Write(Id);
                    writer.Write(UserId);
                    // The length field is the body's byte count, and the bytes are copied
                    // unchanged after it.
                    writer.Write(messageBytes.Count);
                    var messageStartPosition = memory.Position;
                    writer.Write(messageBytes.Array, messageBytes.Offset, messageBytes.Count);
                    var endPosition = memory.Position;

                    Bytes = buffer.AsSpan(0, (int)endPosition).ToArrayByPool();
                    var bytes = Bytes;
                    MessageBytes = new ArraySegment<byte>(bytes.Array, (int)messageStartPosition, messageBytes.Count);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(buffer);
            }

            return false;
        }

        private bool Decode()
        {
            try
            {
                using (var memory = new MemoryStream(Bytes.Array, Bytes.Offset, Bytes.Count))
                using (var reader = new BinaryReader(memory))
                {
                    Id = reader.ReadUInt16();
                    MessageType = Singleton<NetMessageManager>.Instance.GetTypeById(Id);
                    UserId = reader.ReadInt32();
                    var size = reader.ReadInt32();
                    // The body starts right after the 10-byte header. Bytes.Offset is added
                    // because memory.Position counts from the segment start.
                    MessageBytes = new ArraySegment<byte>(
                        Bytes.Array, (int)(Bytes.Offset + memory.Position), (int)size);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }

            return false;
        }
    }
}
