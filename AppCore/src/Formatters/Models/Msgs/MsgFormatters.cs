/*
 * Converts each message type in Models.Msgs to and from a MessagePack array in which an element's
 * position stands for one field, with no field names written. Each formatter's Serialize writes an
 * array header giving the field count, then writes the fields in index order. Its Deserialize
 * reads the header and walks the indices, filling locals by position and skipping elements it does
 * not know. Ints and longs go straight through the writer and reader; strings, the string list,
 * Player and Sex are handed to formatters fetched from options.Resolver. The formatters keep no
 * state between calls, so sender and receiver only have to agree on field order per type.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using Models;
using System;
using System.Collections.Generic;
namespace AppCore.Formatters.Models.Msgs {
    /// <summary>
    /// Encodes CreatePlayerReqMsg as a one-element array with NickName at index 0, and Serialize
    /// and Deserialize must agree on that index. Empty string names, null names and long names all
    /// use this same layout.
    /// </summary>
    public sealed class CreatePlayerReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.CreatePlayerReqMsg>
    {
        /// <summary>
        /// value must be non-null because its NickName property is read directly. The header count
        /// written here must equal the number of elements that follow, or every later value in the
        /// same stream is read at the wrong position.
        /// </summary>
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.CreatePlayerReqMsg value, MessagePack.MessagePackSerializerOptions options){
            // The resolver supplies formatters for non-primitive members. GetFormatterWithVerify
            // throws if the resolver has no formatter for the requested type, so a misconfigured
            // options object fails on the first message rather than writing partial output.
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The string formatter writes nil for a null NickName and a string token otherwise, so
            // null and empty stay distinct after a round trip.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
        }
        public global::Models.Msgs.CreatePlayerReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            // A nil token where the array should be is rejected with an exception rather than
            // returning a null message. Callers therefore cannot pass a null CreatePlayerReqMsg
            // through this formatter in either direction.
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            // The loop bound comes from the stream, not from this type's field count. That lets
            // the loop below accept arrays shorter or longer than the single field this side
            // knows.
            var length = reader.ReadArrayHeader();
            // Starting at null means an empty array (length 0) produces a message whose NickName
            // is null rather than an exception.
            var __NickName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                // Dispatches purely on position. Index 0 is NickName, and any higher index is an
                // element this side has no field for.
                switch (i)
                {
                    case 0:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skip consumes the whole unknown element, including any nested array or
                        // map, which keeps the reader aligned on the next index. For example, a
                        // three-element array reads index 0 and skips indices 1 and 2.
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after every element has been consumed, so the type needs a
            // public parameterless constructor and a settable NickName.
            var ____result = new global::Models.Msgs.CreatePlayerReqMsg();
            ____result.NickName = __NickName__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes CreatePlayerRspMsg as a two-element array with ErrorCode at index 0 and the nested
    /// Player at index 1.
    /// </summary>
    public sealed class CreatePlayerRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.CreatePlayerRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.CreatePlayerRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // The int overload picks the smallest MessagePack integer form for the value. For
            // example, 0 becomes one positive fixint byte and -1 one negative fixint byte.
            writer.Write(value.ErrorCode);
            // Player is encoded by whatever formatter the resolver returns for Models.Player and
            // sits nested as the second array element. A null Player is handed to that formatter
            // unchanged.
            formatterResolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
        }
        public global::Models.Msgs.CreatePlayerRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // These locals keep their defaults when the array is short. A one-element array yields
            // ErrorCode from index 0 and leaves Player null.
            var __ErrorCode__ = default(System.Int32);
            var __Player__ = default(global::Models.Player);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 accepts any integer token whose value fits in an int, whatever
                        // width the sender chose. It throws an OverflowException for a value
                        // outside int range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The resolver's Player formatter must consume the whole nested value, so
                        // that index 2, if present, starts at the right place for Skip.
                        __Player__ = formatterResolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Assignment happens after the loop, so element order in the stream does not affect
            // which property receives which value; only the index does.
            var ____result = new global::Models.Msgs.CreatePlayerRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Player = __Player__;
            return ____result;
        }
    }

    /// <summary>
    /// Uses the same one-element layout as the create-player request, with NickName at index 0. The
    /// bytes for equal nicknames are therefore identical across the two types.
    /// </summary>
    public sealed class ModifyNickNameReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyNickNameReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyNickNameReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null NickName is written as nil rather than failing, so the sender does not
            // validate the name here.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.NickName, options);
        }
        public global::Models.Msgs.ModifyNickNameReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            // As in every Deserialize here, a nil token in place of the array throws instead of
            // producing null.
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays null when the incoming array has no elements.
            var __NickName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements after index 0 are discarded, so a sender that appends fields is
                        // still read without error.
                        reader.Skip();
                        break;
                }
            }

            // The result gets only NickName; any property of ModifyNickNameReqMsg not listed here
            // keeps its constructor value.
            var ____result = new global::Models.Msgs.ModifyNickNameReqMsg();
            ____result.NickName = __NickName__;
            return ____result;
        }
    }

    /// <summary>
    /// Carries only ErrorCode at index 0, a one-element array. A sender that appends more elements
    /// is still read correctly because the extra indices are skipped.
    /// </summary>
    public sealed class ModifyNickNameRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyNickNameRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyNickNameRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A single int, so the whole message is the one-byte array header plus one to five
            // bytes for the code.
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.ModifyNickNameRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array leaves ErrorCode at 0, which cannot be told apart from an explicit 0
            // written by a sender.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Throws OverflowException if the sender wrote an integer outside int
                        // range, for example a uint64 above int.MaxValue.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The reply object is built fresh on each call, so the formatter holds no reference to
            // earlier results.
            var ____result = new global::Models.Msgs.ModifyNickNameRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// Sex is not written with a built-in writer overload but through the resolver. Its wire form
    /// therefore depends entirely on the formatter registered for Models.Sex.
    /// </summary>
    public sealed class ModifySexReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifySexReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifySexReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws here if the resolver cannot supply a formatter for
            // Models.Sex, before anything after the header is written.
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
        }
        public global::Models.Msgs.ModifySexReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Defaults to default(Models.Sex) when index 0 is absent from the array.
            var __Sex__ = default(global::Models.Sex);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Must read exactly what the Sex formatter's Serialize wrote, because both
                        // sides use the same resolver lookup.
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifySexReqMsg();
            // The value is assigned after the loop, so a missing element leaves Sex at its default
            // rather than leaving an earlier value in place.
            ____result.Sex = __Sex__;
            return ____result;
        }
    }

    /// <summary>
    /// Uses the same ErrorCode-only layout as the other single-code replies in this file.
    /// </summary>
    public sealed class ModifySexRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifySexRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifySexRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The writer picks the smallest integer encoding for ErrorCode.
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.ModifySexRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Remains 0 if the array is empty.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        // Unknown trailing elements are consumed whole so that the stream stays
                        // aligned.
                        reader.Skip();
                        break;
                }
            }

            // Only ErrorCode is set on the new reply.
            var ____result = new global::Models.Msgs.ModifySexRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// Age is a plain int at index 0, written in the compact integer form. For example, 25 becomes
    /// a single positive fixint byte and 300 a uint16 marker plus two data bytes.
    /// </summary>
    public sealed class ModifyAgeReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyAgeReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyAgeReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Negative ages are not rejected here; they are written as negative integer tokens
            // like any other int.
            writer.Write(value.Age);
        }
        public global::Models.Msgs.ModifyAgeReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays 0 when the sender writes an empty array.
            var __Age__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Any integer token within int range is accepted. A sender that wrote a
                        // small Age as a long or as an unsigned type is still read correctly.
                        __Age__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Age is copied as read, with no range check.
            var ____result = new global::Models.Msgs.ModifyAgeReqMsg();
            ____result.Age = __Age__;
            return ____result;
        }
    }

    /// <summary>
    /// Another ErrorCode-only reply, encoded as a one-element array.
    /// </summary>
    public sealed class ModifyAgeRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyAgeRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyAgeRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Uses the int overload, so the same ErrorCode value has the same bytes in every reply
            // type here.
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.ModifyAgeRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty incoming array leaves this at 0.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Out-of-range integers throw OverflowException instead of wrapping.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only ErrorCode is set on the new reply.
            var ____result = new global::Models.Msgs.ModifyAgeRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes the Signature string alone at index 0 of a one-element array.
    /// </summary>
    public sealed class ModifySignatureReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifySignatureReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifySignatureReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null Signature is written as nil, and an empty one as a zero-length string token.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Signature, options);
        }
        public global::Models.Msgs.ModifySignatureReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Null unless index 0 is present.
            var __Signature__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // The string formatter returns null for a nil token, so a null Signature
                        // survives the round trip.
                        __Signature__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The result carries only Signature.
            var ____result = new global::Models.Msgs.ModifySignatureReqMsg();
            ____result.Signature = __Signature__;
            return ____result;
        }
    }

    /// <summary>
    /// An ErrorCode-only reply, encoded as a one-element array.
    /// </summary>
    public sealed class ModifySignatureRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifySignatureRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifySignatureRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.ModifySignatureRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Left at 0 when the array is empty.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Reads the code from index 0; out-of-range values throw
                        // OverflowException.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only ErrorCode is set on the new reply.
            var ____result = new global::Models.Msgs.ModifySignatureRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes MapName at index 0 and the PassiveSkillsProps list at index 1. The list is handled
    /// by the resolver's List&lt;string&gt; formatter, not by the writer directly.
    /// </summary>
    public sealed class StartFightReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.StartFightReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.StartFightReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
            // With the library's standard list formatter, a null list is written as nil and an
            // empty list as a zero-length array. Each string inside follows the same rules as a
            // single string field.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<System.String>>().Serialize(ref writer, value.PassiveSkillsProps, options);
        }
        public global::Models.Msgs.StartFightReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MapName__ = default(System.String);
            // If a sender omits index 1 (array length 1), PassiveSkillsProps stays null rather
            // than becoming an empty list. Code that reads it must handle both cases.
            var __PassiveSkillsProps__ = default(System.Collections.Generic.List<System.String>);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        // The list formatter consumes the nested array and every item in it before
                        // control returns to the index loop.
                        __PassiveSkillsProps__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<System.String>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Both values are assigned together after the loop, so a partly read message is never
            // exposed.
            var ____result = new global::Models.Msgs.StartFightReqMsg();
            ____result.MapName = __MapName__;
            ____result.PassiveSkillsProps = __PassiveSkillsProps__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes ErrorCode at index 0 and MapName at index 1, the same layout the guide-fight and
    /// return-fight replies use.
    /// </summary>
    public sealed class StartFightRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.StartFightRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.StartFightRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode must be written before MapName, because the reader assigns index 0 to the
            // int and index 1 to the string.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }
        public global::Models.Msgs.StartFightRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);
            // Null if the sender sent only the error code, for example a one-element array.
            var __MapName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // A string at index 0 would make ReadInt32 throw, so swapping the two
                        // writes in Serialize fails loudly on the reading side.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // MapName is read through the resolver's string formatter and may come
                        // back null.
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Both values are copied onto a freshly built reply object.
            var ____result = new global::Models.Msgs.StartFightRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MapName = __MapName__;
            return ____result;
        }
    }

    /// <summary>
    /// Puts MapName alone at index 0. Because NotifyStartFightMsg has the same shape, equal map
    /// names produce identical bytes for the two types.
    /// </summary>
    public sealed class StartGuideFightReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.StartGuideFightReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.StartGuideFightReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null MapName is written as nil rather than throwing.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }
        public global::Models.Msgs.StartGuideFightReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays null when the array is empty.
            var __MapName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Trailing elements are skipped whole so that the stream stays aligned.
                        reader.Skip();
                        break;
                }
            }

            // Only MapName is set on the new request.
            var ____result = new global::Models.Msgs.StartGuideFightReqMsg();
            ____result.MapName = __MapName__;
            return ____result;
        }
    }

    /// <summary>
    /// Uses the ErrorCode and MapName layout, matching the fight-start reply.
    /// </summary>
    public sealed class StartGuideFightRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.StartGuideFightRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.StartGuideFightRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // MapName goes second, after the integer code.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }
        public global::Models.Msgs.StartGuideFightRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Default 0 applies if index 0 is missing.
            var __ErrorCode__ = default(System.Int32);
            var __MapName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // MapName is filled only when the array has at least two elements.
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Both values are assigned to a new reply object.
            var ____result = new global::Models.Msgs.StartGuideFightRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MapName = __MapName__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes MapName alone at index 0 of a one-element array.
    /// </summary>
    public sealed class NotifyStartFightMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyStartFightMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyStartFightMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null MapName is written as nil.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }
        public global::Models.Msgs.NotifyStartFightMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Null when the incoming array is empty.
            var __MapName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 0 are discarded.
                        reader.Skip();
                        break;
                }
            }

            // The result carries only MapName.
            var ____result = new global::Models.Msgs.NotifyStartFightMsg();
            ____result.MapName = __MapName__;
            return ____result;
        }
    }

    /// <summary>
    /// Carries no fields, so the message is an empty array, which is a single fixarray byte on the
    /// wire.
    /// </summary>
    public sealed class ReturnFightReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ReturnFightReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ReturnFightReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            // A count of 0 is still required, because the reader expects an array header and
            // throws on nil.
            writer.WriteArrayHeader(0);
        }
        public global::Models.Msgs.ReturnFightReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            // The header is read and its count honoured even though this side knows no fields.
            var length = reader.ReadArrayHeader();
            
            for (int i = 0; i < length; i++)
            {
                
                // Every element is skipped because no index maps to a field. A sender that adds
                // fields is read without error, and their values are dropped.
                reader.Skip();
            }

            // Returns an instance with only its constructor defaults, whatever the array held.
            var ____result = new global::Models.Msgs.ReturnFightReqMsg();
            
            return ____result;
        }
    }

    /// <summary>
    /// Uses the ErrorCode and MapName layout, the same as the start-fight reply.
    /// </summary>
    public sealed class ReturnFightRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ReturnFightRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.ReturnFightRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Written first so that index 0 is the integer code.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.MapName, options);
        }
        public global::Models.Msgs.ReturnFightRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);
            // Null unless a second element is present.
            var __MapName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Throws OverflowException for integers outside int range.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Reads MapName from index 1 through the resolver's string formatter.
                        __MapName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Both fields are set on a new reply object.
            var ____result = new global::Models.Msgs.ReturnFightRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MapName = __MapName__;
            return ____result;
        }
    }

    /// <summary>
    /// Carries two strings, Category at index 0 and Content at index 1. Swapping the two writes
    /// would silently swap the fields on the reading side, because both are strings and no read
    /// would fail.
    /// </summary>
    public sealed class GMNotifyMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.GMNotifyMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.GMNotifyMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Category must stay first; only position tells the reader which string is which.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Category, options);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.Content, options);
        }
        public global::Models.Msgs.GMNotifyMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Each string stays null if the array is too short to reach its index.
            var __Category__ = default(System.String);
            var __Content__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Index 0 is taken as Category.
                        __Category__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        // Index 1 is taken as Content.
                        __Content__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Both strings are assigned after the loop.
            var ____result = new global::Models.Msgs.GMNotifyMsg();
            ____result.Category = __Category__;
            ____result.Content = __Content__;
            return ____result;
        }
    }

    /// <summary>
    /// Encodes DefineName alone at index 0 of a one-element array.
    /// </summary>
    public sealed class UseBuiltinHeadIconReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UseBuiltinHeadIconReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.UseBuiltinHeadIconReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null DefineName is written as nil.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.DefineName, options);
        }
        public global::Models.Msgs.UseBuiltinHeadIconReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Null when index 0 is absent.
            var __DefineName__ = default(System.String);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Read through the resolver's string formatter, mirroring Serialize.
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only DefineName is set on the new request.
            var ____result = new global::Models.Msgs.UseBuiltinHeadIconReqMsg();
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }

    /// <summary>
    /// An ErrorCode-only reply, encoded as a one-element array.
    /// </summary>
    public sealed class UseBuiltinHeadIconRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UseBuiltinHeadIconRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.UseBuiltinHeadIconRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.UseBuiltinHeadIconRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays 0 on an empty array.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Out-of-range integers throw OverflowException.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only ErrorCode is set on the new reply.
            var ____result = new global::Models.Msgs.UseBuiltinHeadIconRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// PhotoId is the only 64-bit field among these messages, at index 0 of a one-element array.
    /// </summary>
    public sealed class UsePhotoHeadIconReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UsePhotoHeadIconReqMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.UsePhotoHeadIconReqMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The long overload also picks the smallest integer form, so a small id such as 7
            // costs one byte while larger ids take wider tokens.
            writer.Write(value.PhotoId);
        }
        public global::Models.Msgs.UsePhotoHeadIconReqMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays 0 when the sender omits index 0.
            var __PhotoId__ = default(System.Int64);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt64 accepts any integer token whose value fits in a long, so ids
                        // written by a sender as smaller ints still load.
                        __PhotoId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // PhotoId is copied as read, with no range or existence check.
            var ____result = new global::Models.Msgs.UsePhotoHeadIconReqMsg();
            ____result.PhotoId = __PhotoId__;
            return ____result;
        }
    }

    /// <summary>
    /// An ErrorCode-only reply, encoded as a one-element array.
    /// </summary>
    public sealed class UsePhotoHeadIconRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UsePhotoHeadIconRspMsg>
    {
        public void Serialize(ref MessagePack.MessagePackWriter writer, global::Models.Msgs.UsePhotoHeadIconRspMsg value, MessagePack.MessagePackSerializerOptions options){
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Written with the int overload, the same as every other ErrorCode here.
            writer.Write(value.ErrorCode);
        }
        public global::Models.Msgs.UsePhotoHeadIconRspMsg Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) throw new System.InvalidOperationException("typecode is null, struct not supported");
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Left at 0 when the array is empty.
            var __ErrorCode__ = default(System.Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Throws OverflowException if the value does not fit in an int.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Only ErrorCode is set on the new reply.
            var ____result = new global::Models.Msgs.UsePhotoHeadIconRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

}
