/*
 * Converts server message objects to and from MessagePack arrays, with one formatter class per
 * message type implementing the library's IMessagePackFormatter contract. Serialize writes an
 * array header whose count equals the number of fields, then writes each field at a fixed
 * position. Deserialize reads the header, assigns elements to locals by position and skips
 * positions it does not know, and only then builds the message object. Nested types, strings and
 * lists are handed to formatters fetched from options.Resolver, so those types have to be
 * resolvable there. Decoding goes purely by index, so the write order in each Serialize and the
 * case numbers in the matching Deserialize have to stay in step.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes RemoveBlockRspMsg as a two-element array with ErrorCode at position 0 and BlockId at
    /// position 1, both 32-bit integers.
    /// </summary>
    public sealed class RemoveBlockRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RemoveBlockRspMsg>
    {
        /// <summary>
        /// Fields are written in the order the reader's switch expects. Swapping the two Write
        /// calls would make a peer read the block id as the error code, and no error would be
        /// raised.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RemoveBlockRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count has to equal the number of values written after it, because the
            // reader relies on it to know how many elements belong to this message. For ErrorCode
            // 0 and BlockId 7 the output is the three bytes 0x92 0x00 0x07: a fixarray of two
            // followed by two positive fixints.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.BlockId);
        }

        /// <summary>
        /// Decodes by position rather than by name, so the element count on the wire can differ
        /// from the two fields known here without breaking the read.
        /// </summary>
        public global::Models.Msgs.RemoveBlockRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be is rejected with InvalidOperationException instead
            // of being turned into a null message. TryReadNil consumes the token only when it is
            // nil, so otherwise the reader is still positioned at the array header.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // ReadArrayHeader throws if the next token is not an array; otherwise it consumes the
            // header and returns its element count. The loop below runs for that count, not for
            // the number of fields this class knows.
            var length = reader.ReadArrayHeader();
            // Locals start at their defaults so that a shorter array leaves missing trailing
            // fields at zero. An array holding only one element yields that value as ErrorCode and
            // leaves BlockId at 0.
            var __ErrorCode__ = default(int);
            var __BlockId__ = default(int);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding whose value fits in
                        // an int and throws OverflowException for larger values. A compact
                        // positive fixint written by Serialize therefore reads back unchanged.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    // Positions past the known ones are consumed with Skip, which advances over
                    // one whole element, including any nested array or map. This keeps the reader
                    // aligned for whatever follows this message. An array of three elements
                    // therefore yields ErrorCode and BlockId, with the third element discarded.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The message object is created only after every element has been read. An exception
            // thrown mid-read therefore propagates before any instance exists, and no half-filled
            // message is returned.
            var ____result = new global::Models.Msgs.RemoveBlockRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.BlockId = __BlockId__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes NotifyBlockInfoChangedMsg as a two-element array: BlockId as an int at position 0,
    /// and Info at position 1, written by the resolver's formatter for PlayerInfo.
    /// </summary>
    public sealed class NotifyBlockInfoChangedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyBlockInfoChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyBlockInfoChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.BlockId);
            // GetFormatterWithVerify throws when the resolver has no formatter for PlayerInfo, so
            // this message cannot be written until that type is resolvable. The nested formatter
            // writes Info as a single element, which keeps the outer count of two correct.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public global::Models.Msgs.NotifyBlockInfoChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __BlockId__ = default(int);
            // Info stays at default(PlayerInfo) when the array has fewer than two elements, so a
            // one-element message decodes with only BlockId filled.
            var __Info__ = default(global::Models.PlayerInfo);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested formatter reads the whole Info element from the same reader.
                        // It leaves the reader positioned right after that element, ready for the
                        // next loop step or for the caller.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyBlockInfoChangedMsg();
            ____result.BlockId = __BlockId__;
            ____result.Info = __Info__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes ComplainReqMsg as a three-element array. TargetId is at position 0, Reason at
    /// position 1 through the resolver's ComplainReason formatter, and Remark at position 2 as a
    /// string.
    /// </summary>
    public sealed class ComplainReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ComplainReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ComplainReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.TargetId);
            // Reason is written as whatever single element the ComplainReason formatter produces,
            // so the outer count of three holds however that type is encoded.
            formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Serialize(ref writer, value.Reason, options);
            // The resolver's string formatter writes a null Remark as nil and reads nil back as
            // null, so an absent remark round-trips as null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Remark, options);
        }

        public global::Models.Msgs.ComplainReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __TargetId__ = default(int);
            var __Reason__ = default(global::Models.ComplainReason);
            // Remark starts as null, which is also what a two-element array leaves it as, so code
            // that reads the decoded message has to allow for a null remark.
            var __Remark__ = default(string);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Reason is read by the same resolver formatter type that Serialize used,
                        // so the value round-trips only if that formatter reads back what it
                        // writes.
                        __Reason__ = formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Remark__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ComplainReqMsg();
            ____result.TargetId = __TargetId__;
            ____result.Reason = __Reason__;
            ____result.Remark = __Remark__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes ComplainRspMsg as a three-element array of ErrorCode, TargetId and Reason. TargetId
    /// sits at position 1 here but at position 0 in the request, so the two layouts cannot share a
    /// reader.
    /// </summary>
    public sealed class ComplainRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ComplainRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ComplainRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.TargetId);
            formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Serialize(ref writer, value.Reason, options);
        }

        public global::Models.Msgs.ComplainRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __TargetId__ = default(int);
            var __Reason__ = default(global::Models.ComplainReason);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    case 2:
                        // Position 2 carries Reason here, whereas in the request position 2 is
                        // Remark. This response has no remark field, so an extra element from a
                        // peer falls into the default branch.
                        __Reason__ = formatterResolver.GetFormatterWithVerify<global::Models.ComplainReason>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ComplainRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.TargetId = __TargetId__;
            ____result.Reason = __Reason__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetScoreRanksReqMsg as a two-element array: Type at position 0 through the
    /// resolver's ScoreRankType formatter, and ChangeTag at position 1 as a 64-bit integer.
    /// </summary>
    public sealed class GetScoreRanksReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetScoreRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetScoreRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Serialize(ref writer, value.Type, options);
            // Write(long) still chooses the smallest integer encoding for the value, so a
            // ChangeTag of 5 takes one byte on the wire. ReadInt64 on the receiving side accepts
            // every integer width.
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetScoreRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(global::Models.ScoreRankType);
            // ChangeTag stays 0 when the array holds only the Type element.
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetScoreRanksReqMsg();
            ____result.Type = __Type__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetScoreRanksRspMsg as a five-element array: ErrorCode 0, Type 1, Ranks 2, MyRank 3
    /// and ChangeTag 4. ChangeTag is at position 4 here but at position 1 in the request, so the
    /// request and response layouts are independent.
    /// </summary>
    public sealed class GetScoreRanksRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetScoreRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetScoreRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Serialize(ref writer, value.Type, options);
            // The list goes through the resolver's List<ScoreRank> formatter, which emits the
            // whole list as a single element. That element is the list's own array header followed
            // by each ScoreRank through the ScoreRank formatter, or nil for a null list.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ScoreRank>>().Serialize(ref writer, value.Ranks, options);
            // MyRank is written as its own element after the list, apart from the Ranks entries,
            // so the outer header stays at five whatever the list length.
            formatterResolver.GetFormatterWithVerify<global::Models.ScoreRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetScoreRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Type__ = default(global::Models.ScoreRankType);
            // Ranks starts as null and stays null when position 2 is absent or holds nil.
            var __Ranks__ = default(System.Collections.Generic.List<global::Models.ScoreRank>);
            var __MyRank__ = default(global::Models.ScoreRank);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // A nil at position 2 is read by the list formatter as a null list. This
                        // differs from an empty list, which arrives as a zero-length array.
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ScoreRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.ScoreRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        // ChangeTag is read as a 64-bit integer from position 4, the last known
                        // slot. Any elements a peer appends after it reach the default branch.
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetScoreRanksRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Type = __Type__;
            ____result.Ranks = __Ranks__;
            ____result.MyRank = __MyRank__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Uses the same two-position layout as the score-rank request. Type is encoded by the
    /// resolver's DivisionRankType formatter, and ChangeTag is a long at position 1.
    /// </summary>
    public sealed class GetDivisionRanksReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetDivisionRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetDivisionRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetDivisionRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(global::Models.DivisionRankType);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        // Type is decoded by the DivisionRankType formatter, so the resolver has
                        // to supply one for this request to be readable, just as for writing it.
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetDivisionRanksReqMsg();
            ____result.Type = __Type__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Uses the five-position layout of the score-rank response, with DivisionRank entries in Ranks
    /// and a DivisionRank as MyRank; only the element types differ.
    /// </summary>
    public sealed class GetDivisionRanksRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetDivisionRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetDivisionRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Serialize(ref writer, value.Type, options);
            // Ranks and MyRank are written by separate resolver formatters, one for the list and
            // one for a single DivisionRank. If either is missing, GetFormatterWithVerify throws
            // at that point, after the header, ErrorCode and Type have already gone to the writer.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.DivisionRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<global::Models.DivisionRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetDivisionRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Type__ = default(global::Models.DivisionRankType);
            var __Ranks__ = default(System.Collections.Generic.List<global::Models.DivisionRank>);
            var __MyRank__ = default(global::Models.DivisionRank);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.DivisionRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.DivisionRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Every local is copied to the result, including those left at default by a short
            // array. A three-element response therefore yields null Ranks and a ChangeTag of 0.
            var ____result = new global::Models.Msgs.GetDivisionRanksRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Type = __Type__;
            ____result.Ranks = __Ranks__;
            ____result.MyRank = __MyRank__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetPassRanksReqMsg with the same two-position layout: Type at position 0 through the
    /// PassRankType formatter, and ChangeTag as a long at position 1.
    /// </summary>
    public sealed class GetPassRanksReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetPassRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetPassRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.PassRankType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetPassRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(global::Models.PassRankType);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.PassRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetPassRanksReqMsg();
            ____result.Type = __Type__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetPassRanksRspMsg with the five-position response layout, using PassRank for both
    /// the Ranks entries and MyRank.
    /// </summary>
    public sealed class GetPassRanksRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetPassRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetPassRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.PassRankType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PassRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PassRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetPassRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Type__ = default(global::Models.PassRankType);
            var __Ranks__ = default(System.Collections.Generic.List<global::Models.PassRank>);
            var __MyRank__ = default(global::Models.PassRank);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.PassRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // The list formatter decodes each PassRank by delegating per element. The
                        // number of entries therefore comes from the list's own header, not from
                        // the outer length of five.
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PassRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.PassRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetPassRanksRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Type = __Type__;
            ____result.Ranks = __Ranks__;
            ____result.MyRank = __MyRank__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetStarRanksReqMsg with the two-position request layout: Type at position 0 through
    /// the StarRankType formatter, and ChangeTag as a long at position 1.
    /// </summary>
    public sealed class GetStarRanksReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetStarRanksReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetStarRanksReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<global::Models.StarRankType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetStarRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(global::Models.StarRankType);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.StarRankType>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetStarRanksReqMsg();
            ____result.Type = __Type__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetStarRanksRspMsg with the five-position response layout, using StarRank for both
    /// the Ranks entries and MyRank.
    /// </summary>
    public sealed class GetStarRanksRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetStarRanksRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetStarRanksRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header is fixed at five even when Ranks is empty or null, because each such
            // value still takes its slot as an empty array or as nil.
            writer.WriteArrayHeader(5);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.StarRankType>().Serialize(ref writer, value.Type, options);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.StarRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<global::Models.StarRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ChangeTag);
        }

        public global::Models.Msgs.GetStarRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Type__ = default(global::Models.StarRankType);
            var __Ranks__ = default(System.Collections.Generic.List<global::Models.StarRank>);
            var __MyRank__ = default(global::Models.StarRank);
            var __ChangeTag__ = default(long);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Type__ = formatterResolver.GetFormatterWithVerify<global::Models.StarRankType>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Ranks__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.StarRank>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __MyRank__ = formatterResolver.GetFormatterWithVerify<global::Models.StarRank>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __ChangeTag__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetStarRanksRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Type = __Type__;
            ____result.Ranks = __Ranks__;
            ____result.MyRank = __MyRank__;
            ____result.ChangeTag = __ChangeTag__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetRecommendPlayerInfosReqMsg, which carries no fields, as an empty array.
    /// </summary>
    public sealed class GetRecommendPlayerInfosReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetRecommendPlayerInfosReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetRecommendPlayerInfosReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The zero-length header is the whole encoding, the single byte 0x90. The receiver
            // still finds an array, so its nil check and header read succeed.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.GetRecommendPlayerInfosReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // With no known positions, every element is skipped. Fields a peer sends here are
            // discarded, and the result is a newly constructed message.
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                reader.Skip();
            }

            var ____result = new global::Models.Msgs.GetRecommendPlayerInfosReqMsg();
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes GetRecommendPlayerInfosRspMsg with ErrorCode at position 0 and PlayerInfos at
    /// position 1, a list handled by the resolver's List&lt;RecommendPlayerInfo&gt; formatter.
    /// </summary>
    public sealed class GetRecommendPlayerInfosRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.GetRecommendPlayerInfosRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GetRecommendPlayerInfosRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // An empty list is written as 0x90 inside the outer array, while a null list becomes
            // nil, so the reader can tell the two apart. With ErrorCode 0 and an empty list, the
            // output is 0x92 0x00 0x90.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.RecommendPlayerInfo>>().Serialize(ref writer, value.PlayerInfos, options);
        }

        public global::Models.Msgs.GetRecommendPlayerInfosRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __PlayerInfos__ = default(System.Collections.Generic.List<global::Models.RecommendPlayerInfo>);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // PlayerInfos is null when position 1 is missing or nil, and an empty list
                        // when it holds a zero-length array.
                        __PlayerInfos__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.RecommendPlayerInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.GetRecommendPlayerInfosRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.PlayerInfos = __PlayerInfos__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes NotifyFightAwardCompletedMsg as a one-element array holding MapName, a string
    /// written through the resolver's string formatter.
    /// </summary>
    public sealed class NotifyFightAwardCompletedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFightAwardCompletedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFightAwardCompletedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null MapName produces 0x91 0xC0: a fixarray of one, then nil.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
        }

        public global::Models.Msgs.NotifyFightAwardCompletedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // MapName stays null when the array is empty, the same result as when the element is
            // nil.
            var __MapName__ = default(string);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFightAwardCompletedMsg();
            ____result.MapName = __MapName__;
            return ____result;
        }
    }
}

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes TakeSignedinAwardReqMsg as a one-element array holding Day as an int.
    /// </summary>
    public sealed class TakeSignedinAwardReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.TakeSignedinAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.TakeSignedinAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A Day of 3 is written as 0x91 0x03. A negative Day uses the signed integer forms,
            // which ReadInt32 also accepts.
            writer.Write(value.Day);
        }

        public global::Models.Msgs.TakeSignedinAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Day__ = default(int);
            
            for (int __i__ = 0; __i__ < length; __i__++)
            {
                switch (__i__)
                {
                    case 0:
                        // Day comes only from position 0. An empty array leaves it at 0, which the
                        // decoded message cannot distinguish from an explicit 0.
                        __Day__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.TakeSignedinAwardReqMsg();
            ____result.Day = __Day__;
            return ____result;
        }
    }
}
