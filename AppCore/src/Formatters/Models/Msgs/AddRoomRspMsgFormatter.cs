/*
 * Encodes an AddRoomRspMsg as a two-entry MessagePack array, an integer ErrorCode at index 0
 * followed by the Room at index 1, and decodes the same layout back. Room is passed to the
 * formatter that options.Resolver supplies for it, so its inner layout is set there.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddRoomRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.AddRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AddRoomRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode goes out as a plain MessagePack integer, which Deserialize reads back with
            // ReadInt32.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public global::Models.Msgs.AddRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = default(int);
            global::Models.Room room = default(global::Models.Room);
            // Indexes 0 and 1 fill ErrorCode and Room; a shorter array leaves the missing ones at
            // their defaults, so a 1-entry array gives ErrorCode with a default Room.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        errorCode = reader.ReadInt32();
                        continue;
                    case 1:
                        room = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        continue;
                }
                reader.Skip();
            }

            return new global::Models.Msgs.AddRoomRspMsg
            {
                ErrorCode = errorCode,
                Room = room
            };
        }
    }
}
