/*
 * Converts Hint objects to and from a 3-element MessagePack array of SyncId, UserId and Type. The
 * HintType enum goes through the formatter the resolver supplies, and the two ids are written as
 * integers. Deserialize reads by position and then builds the Hint. Null is encoded as nil.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class HintFormatter : IMessagePackFormatter<global::Models.Hint>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Hint value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Three values follow, in the order Deserialize expects.
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // How Type is encoded depends on the resolver's formatter for HintType.
            formatterResolver.GetFormatterWithVerify<global::Models.HintType>().Serialize(ref writer, value.Type, options);
        }

        public global::Models.Hint Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A 2-element array leaves Type at default(HintType), and elements past position 2 are
            // skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __Type__ = default(global::Models.HintType);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.HintType>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All three properties are assigned from the locals, with defaults for any position
            // that was missing.
            var ____result = new global::Models.Hint();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Type = __Type__;
            return ____result;
        }
    }
}
