/*
 * MessagePack envelope that pairs a ushort message id (key 0) with the message's encoded bytes
 * (key 1). FromBytes decodes an envelope, and ToBytes serializes a struct into a new array. Both
 * use the shared static SerializerOptions.
 */
using System;
using MessagePack;
using MessagePack.Resolvers;

namespace Network
{
    [MessagePackObject]
    public struct WsNetPackage
    {
        public static MessagePackSerializerOptions SerializerOptions { get; set; }

        [Key(0)] public ushort          Id            { get; set; }
        [Key(1)] public ArraySegment<byte> MessageBytes { get; set; }

        public  WsNetPackage(ushort id, ArraySegment<byte> messageBytes)
        {
            Id            = id;
            MessageBytes  = messageBytes;
        }

        public static WsNetPackage FromBytes(ref ArraySegment<byte> bytes)
        {
            return MessagePackSerializer.Deserialize<WsNetPackage>(bytes, SerializerOptions);
        }

        public static ArraySegment<byte> ToBytes<T>(ref T message) where T : struct
        {
            // Serializes the given message itself, not a WsNetPackage wrapping it.
            return new ArraySegment<byte>(MessagePackSerializer.Serialize(message, SerializerOptions));
        }
    }
}
