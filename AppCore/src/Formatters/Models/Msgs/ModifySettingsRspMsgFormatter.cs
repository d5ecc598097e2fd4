/*
 * Maps ModifySettingsRspMsg to and from a one-element MessagePack array whose only entry is the
 * integer ErrorCode.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ModifySettingsRspMsgFormatter : IMessagePackFormatter<ModifySettingsRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            ModifySettingsRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            // The header count of one matches the single write below; changing one without the
            // other corrupts the stream for the next reader.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public ModifySettingsRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            // The length comes from the data, not from this class, so the loop copes with arrays
            // shorter or longer than one.
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Throws when the entry is not an integer in int range.
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The message is built only after the whole array has been read, so the reader is
            // positioned after it on return.
            var ____result = new global::Models.Msgs.ModifySettingsRspMsg();
            ____result.ErrorCode = _ErrorCode;
            

            return ____result;
        }
    }
}
