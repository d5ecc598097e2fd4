/*
 * Converts LineCell to and from a nine-element MessagePack array in which position identifies each
 * member: SyncId, UserId, DefineName, CardDefineName, MaxHP, HP, State, LinePoint and
 * CellConnectMethod. Integers are written directly. The strings, the two enums from
 * Models.Interface and the LinePoint are delegated to formatters from options.Resolver. Null
 * writes nil, and nil reads back as null.
 */
using Models;
using Models.Interface;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LineCellFormatter : IMessagePackFormatter<global::Models.LineCell>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LineCell value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count of 9 must equal the number of writes that follow. Appending a
            // member means raising the count and adding a matching case in Deserialize.
            writer.WriteArrayHeader(9);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CardDefineName, options);
            // MaxHP and HP are written as two separate integers at indices 4 and 5, and this
            // formatter applies no relation between them.
            writer.Write(value.MaxHP);
            writer.Write(value.HP);
            formatterResolver.GetFormatterWithVerify<global::Models.Interface.LineCellState>().Serialize(ref writer, value.State, options);
            // LinePoint is written at index 7 as a nested value by the resolver's formatter for
            // that type.
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.LinePoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.Interface.LineCellConnectMethod>().Serialize(ref writer, value.CellConnectMethod, options);
        }

        public global::Models.LineCell Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The loop runs to the array length read from the data, and missing trailing elements
            // keep their defaults. For example, a 7-element array leaves LinePoint as
            // default(LinePoint) and CellConnectMethod at its enum default.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __DefineName__ = default(string);
            var __CardDefineName__ = default(string);
            var __MaxHP__ = default(int);
            var __HP__ = default(int);
            var __State__ = default(global::Models.Interface.LineCellState);
            var __LinePoint__ = default(global::Models.LinePoint);
            var __CellConnectMethod__ = default(global::Models.Interface.LineCellConnectMethod);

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
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __CardDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __MaxHP__ = reader.ReadInt32();
                        break;
                    case 5:
                        __HP__ = reader.ReadInt32();
                        break;
                    case 6:
                        // State is decoded by the resolver's LineCellState formatter, which must
                        // read the same encoding Serialize produced.
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.Interface.LineCellState>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __LinePoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __CellConnectMethod__ = formatterResolver.GetFormatterWithVerify<global::Models.Interface.LineCellConnectMethod>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes the whole next value, nested arrays included, so unknown
                        // extra elements do not throw the reader out of step.
                        reader.Skip();
                        break;
                }
            }

            // Members are assigned through setters only after every element has been read.
            var ____result = new global::Models.LineCell();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.DefineName = __DefineName__;
            ____result.CardDefineName = __CardDefineName__;
            ____result.MaxHP = __MaxHP__;
            ____result.HP = __HP__;
            ____result.State = __State__;
            ____result.LinePoint = __LinePoint__;
            ____result.CellConnectMethod = __CellConnectMethod__;
            return ____result;
        }
    }
}
