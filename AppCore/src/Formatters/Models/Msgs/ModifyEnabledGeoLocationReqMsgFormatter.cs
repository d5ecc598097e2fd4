/*
 * Converts ModifyEnabledGeoLocationReqMsg to a one-element MessagePack array holding the
 * EnabledGeoLocation flag, and back. The flag is written and read directly as a MessagePack
 * boolean, without the resolver. Its meaning comes only from its position at index 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ModifyEnabledGeoLocationReqMsgFormatter : IMessagePackFormatter<ModifyEnabledGeoLocationReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            ModifyEnabledGeoLocationReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Writes the MessagePack true or false marker.
            writer.Write(value.EnabledGeoLocation);
        }

        public ModifyEnabledGeoLocationReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // An empty array leaves the flag false, which looks the same as an explicit false.
            var _EnabledGeoLocation = default(bool);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadBoolean throws if the entry is not a boolean, for example an integer
                        // 1.
                        _EnabledGeoLocation = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifyEnabledGeoLocationReqMsg();
            ____result.EnabledGeoLocation = _EnabledGeoLocation;
            

            return ____result;
        }
    }
}
