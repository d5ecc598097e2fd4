/*
 * Converts a NotifyPVEModeSettleMsg to and from a five-element MessagePack array keyed by
 * position: IsWin, Score, Stars, ExtraCoin and the AwardDrops list. The list goes through the
 * resolver's formatter for List<DropResult>. Deserialize reads the elements into locals in that
 * order and builds the message last.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyPVEModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyPVEModeSettleMsg>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyPVEModeSettleMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // Five equals the number of writes below. Because IsWin comes first, position 0 is
            // read back with ReadBoolean.
            writer.WriteArrayHeader(5);
            writer.Write(value.IsWin);
            writer.Write(value.Score);
            writer.Write(value.Stars);
            writer.Write(value.ExtraCoin);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.DropResult>>().Serialize(ref writer, value.AwardDrops, options);
        }

        public global::Models.Msgs.NotifyPVEModeSettleMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil instead of an array throws rather than yielding a null message.
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // With a 3-element array, ExtraCoin stays 0 and AwardDrops stays null; elements past
            // index 4 are skipped.
            var length = reader.ReadArrayHeader();
            var __IsWin__ = default(bool);
            var __Score__ = default(int);
            var __Stars__ = default(int);
            var __ExtraCoin__ = default(int);
            var __AwardDrops__ = default(global::System.Collections.Generic.List<global::Models.DropResult>);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __IsWin__ = reader.ReadBoolean();
                        continue;
                    case 1:
                        __Score__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __Stars__ = reader.ReadInt32();
                        continue;
                    case 3:
                        // ReadInt32 throws when the stored integer exceeds the int range.
                        __ExtraCoin__ = reader.ReadInt32();
                        continue;
                    case 4:
                        // A nil list is returned as null, so readers of AwardDrops must allow for
                        // a missing list as well as an empty one.
                        __AwardDrops__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.DropResult>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The message is built only after the loop, so a failed read returns no partial
            // message.
            var __result = new global::Models.Msgs.NotifyPVEModeSettleMsg();
            __result.IsWin = __IsWin__;
            __result.Score = __Score__;
            __result.Stars = __Stars__;
            __result.ExtraCoin = __ExtraCoin__;
            __result.AwardDrops = __AwardDrops__;
            return __result;
        }
    }
}
