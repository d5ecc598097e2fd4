/*
 * Packs a GetPlayerInfoRspMsg into a two-entry MessagePack array, integer ErrorCode first and
 * PlayerInfo second, and unpacks the same order. PlayerInfo is handled by whatever formatter
 * options.Resolver returns for that type, and GetFormatterWithVerify throws if the resolver has
 * none.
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
    public sealed class GetPlayerInfoRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetPlayerInfoRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetPlayerInfoRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The count of 2 matches the two writes below; adding a field means raising it and
            // adding a matching case in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public global::Models.Msgs.GetPlayerInfoRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil in place of the array is rejected with an exception.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = default(int);
            global::Models.PlayerInfo playerInfo = default(global::Models.PlayerInfo);
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        errorCode = reader.ReadInt32();
                        // continue jumps past the reader.Skip call after the switch, which only
                        // unmatched indexes reach.
                        continue;
                    case 1:
                        playerInfo = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                }
                reader.Skip();
            }

            return new global::Models.Msgs.GetPlayerInfoRspMsg
            {
                ErrorCode = errorCode,
                PlayerInfo = playerInfo
            };
        }
    }
}
