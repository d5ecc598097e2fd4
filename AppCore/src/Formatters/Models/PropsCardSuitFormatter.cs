/*
 * Converts PropsCardSuit objects to and from a seven-element MessagePack array: SyncId, UserId and
 * Index as numbers at positions 0 to 2, then the strings Slot0 to Slot3 at positions 3 to 6. A
 * null object is written and read as nil. Deserialize reads each position into a local and assigns
 * them to a new object once the array has been consumed.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PropsCardSuitFormatter : IMessagePackFormatter<PropsCardSuit>
    {
        public void Serialize(ref MessagePackWriter writer, PropsCardSuit value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Seven matches the three numbers plus the four slot strings written below.
            writer.WriteArrayHeader(7);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.Index);
            // Each slot goes through the resolver's string formatter, so a null slot is written as
            // nil and reads back as null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Slot0, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Slot1, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Slot2, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Slot3, options);
        }

        public PropsCardSuit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // With a length of 5, Slot2 and Slot3 stay null; elements past index 6 are skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __Index__ = default(Int32);
            var __Slot0__ = default(String);
            var __Slot1__ = default(String);
            var __Slot2__ = default(String);
            var __Slot3__ = default(String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        continue;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __Index__ = reader.ReadInt32();
                        continue;
                    case 3:
                        __Slot0__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        __Slot1__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        __Slot2__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        __Slot3__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Created after the loop, so any slot missing from the data stays null on the result.
            var ____result = new global::Models.PropsCardSuit();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Index = __Index__;
            ____result.Slot0 = __Slot0__;
            ____result.Slot1 = __Slot1__;
            ____result.Slot2 = __Slot2__;
            ____result.Slot3 = __Slot3__;
            return ____result;
        }
    }
}
