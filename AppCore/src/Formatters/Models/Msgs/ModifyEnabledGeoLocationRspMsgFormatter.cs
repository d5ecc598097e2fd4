/*
 * Turns ModifyEnabledGeoLocationRspMsg into a one-element MessagePack array containing ErrorCode,
 * and rebuilds the message from such an array by index.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ModifyEnabledGeoLocationRspMsgFormatter : IMessagePackFormatter<ModifyEnabledGeoLocationRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            ModifyEnabledGeoLocationRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Serialize reads value.ErrorCode directly, so value must not be null.
            writer.Write(value.ErrorCode);
        }

        public ModifyEnabledGeoLocationRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            // Only the array form is accepted; a nil throws InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // An empty array leaves ErrorCode at 0, so a zero here may mean either an explicit 0
            // or a missing entry.
            var _ErrorCode = default(int);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        // Entries beyond the first are skipped; for example, [2, true] gives
                        // ErrorCode 2.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifyEnabledGeoLocationRspMsg();
            ____result.ErrorCode = _ErrorCode;
            

            return ____result;
        }
    }
}
