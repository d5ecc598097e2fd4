/*
 * Converts a DropResult to and from a four-element MessagePack array: drop type, an int value, a
 * string value and a count, in that order. Both methods depend on this position order, and all
 * four elements are written for every non-null result, whichever of them the type makes
 * meaningful. A null result is written and read as nil.
 */
using System;
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class DropResultFormatter : IMessagePackFormatter<global::Models.DropResult>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DropResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Four elements: Type at 0, IntValue at 1, StrValue at 2 and StrValueCount at 3.
            writer.WriteArrayHeader(4);
            
            // DropType goes through the resolver, so its wire form is whatever the registered enum
            // formatter writes.
            resolver.GetFormatterWithVerify<global::Models.DropType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.IntValue);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.StrValue, options);
            writer.Write(value.StrValueCount);
        }
        
        public global::Models.DropResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // A shorter array leaves the later values at their defaults; for example, a length of
            // 2 gives a null StrValue and a StrValueCount of 0.
            var _length = reader.ReadArrayHeader();
            var type = default(global::Models.DropType);
            var intValue = 0;
            string strValue = null;
            var strValueCount = 0;
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    type = resolver.GetFormatterWithVerify<global::Models.DropType>().Deserialize(ref reader, options);
                    break;
                case 1:
                    intValue = reader.ReadInt32();
                    break;
                case 2:
                    strValue = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 3:
                    strValueCount = reader.ReadInt32();
                    break;
                default:
                    // Unknown trailing elements are skipped, so the reader stays aligned with the
                    // data after this array.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.DropResult
            {
                Type = type,
                IntValue = intValue,
                StrValue = strValue,
                StrValueCount = strValueCount,
            };
        }
    }
}
