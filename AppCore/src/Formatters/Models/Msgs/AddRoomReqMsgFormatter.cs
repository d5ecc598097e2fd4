/*
 * Maps an AddRoomReqMsg to a three-entry MessagePack array and back, with SchemeName, MapName and
 * Option stored by position rather than by key. Serialize and Deserialize must keep the same
 * order, because the array index is the only thing that identifies a field. The two strings and
 * the RoomOption go through formatters taken from options.Resolver, so the nested RoomOption
 * layout is set by whichever formatter that resolver returns.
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
    public sealed class AddRoomReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.AddRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AddRoomReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // Writes a header count of 3, which must equal the number of values that follow.
            writer.WriteArrayHeader(3);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SchemeName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Serialize(ref writer, value.Option, options);
        }

        public global::Models.Msgs.AddRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should start throws rather than yielding a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            // Example: a 4-entry array fills all three fields and skips index 3; a 1-entry array
            // sets only SchemeName and leaves MapName and Option at their defaults.
            int num = reader.ReadArrayHeader();
            string schemeName = default(string);
            string mapName = default(string);
            global::Models.RoomOption option = default(global::Models.RoomOption);
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        schemeName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        mapName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        option = formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Deserialize(ref reader, options);
                        continue;
                }
                // Only indexes without a case get here, because each case ends in continue.
                reader.Skip();
            }

            return new global::Models.Msgs.AddRoomReqMsg
            {
                SchemeName = schemeName,
                MapName = mapName,
                Option = option
            };
        }
    }
}
