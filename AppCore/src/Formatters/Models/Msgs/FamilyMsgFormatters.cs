/*
 * Converts each family-related message model to and from a positional MessagePack array, with one
 * formatter class per message type. Every Serialize writes an array header giving its field count,
 * then the fields in a fixed order. The matching Deserialize reads that header, walks the entries
 * by index, keeps each known index in a local and skips any extra ones, then builds the model and
 * copies the locals into it. Nested values (strings, FamilyIdentity, Family and result lists) are
 * handed to formatters taken from the options' resolver. A nil where the array should be makes
 * Deserialize throw rather than return null.
 */
using System;
using MessagePack;

namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Wire layout is a two-entry array: index 0 is ErrorCode and index 1 is MemberId, both written
    /// and read as 32-bit integers.
    /// </summary>
    public sealed class RejectJoinFamilyRequestRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RejectJoinFamilyRequestRspMsg>
    {
        /// <summary>
        /// value is dereferenced with no null check, so a null message throws before anything is
        /// written. With ErrorCode 0 and MemberId 42 the output is the three bytes 0x92 0x00 0x2A:
        /// a fixarray of two, then two positive fixints.
        /// </summary>
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.RejectJoinFamilyRequestRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The count in the header must match the number of values written after it, because a
            // reader uses it to know how many entries belong to this message and where the next
            // message begins.
            writer.WriteArrayHeader(2);
            // Field order is the wire contract: whatever is written first here must stay the field
            // that case 0 reads in Deserialize, or the two fields arrive swapped.
            writer.Write(value.ErrorCode);
            writer.Write(value.MemberId);
        }

        /// <summary>
        /// Returns a fresh model on success and throws otherwise, so callers never see null from
        /// this method.
        /// </summary>
        public global::Models.Msgs.RejectJoinFamilyRequestRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // TryReadNil consumes the token only when it is nil. Otherwise the reader still points
            // at the array header for the next call. A nil payload is turned into an exception
            // instead of a null result.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The sender's count, not the number of fields this class knows, drives the loop. This
            // lets arrays that are shorter or longer than expected still decode.
            var length = reader.ReadArrayHeader();
            // Locals start at their defaults, so any index missing from the input leaves 0 in the
            // result. For example, the one-entry array [5] decodes to ErrorCode 5 and MemberId 0.
            var __ErrorCode__ = default(int);
            var __MemberId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the entry is not an integer or does not fit in 32
                        // bits, so a malformed value fails the whole message rather than being
                        // truncated.
                        __ErrorCode__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    // Indexes beyond the known fields are skipped whole, nested arrays or maps
                    // included. So [0, 42, "x"] decodes exactly like [0, 42], and the reader ends
                    // after the third entry.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The model is built only after every entry has been consumed. The reader is therefore
            // left just past this message even when some entries were skipped.
            var ____result = new global::Models.Msgs.RejectJoinFamilyRequestRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MemberId = __MemberId__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is a one-entry array holding MemberId as a 32-bit integer at index 0.
    /// </summary>
    public sealed class KickoutFamilyReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.KickoutFamilyReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.KickoutFamilyReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // A header of one. Adding a field means raising this count in step with the extra
            // Write; readers built from this class would then skip the added entry.
            writer.WriteArrayHeader(1);
            writer.Write(value.MemberId);
        }

        public global::Models.Msgs.KickoutFamilyReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MemberId__ = default(int);

            // Inside the switch, break only leaves the switch, so the loop advances to the next
            // index just as continue does in the two-field formatters.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MemberId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // If the sender's array was empty, MemberId stays 0 here, because the loop body never
            // ran.
            var ____result = new global::Models.Msgs.KickoutFamilyReqMsg();
            ____result.MemberId = __MemberId__;
            return ____result;
        }
    }

    /// <summary>
    /// Same two-entry shape as the join-request rejection response: ErrorCode at index 0 and
    /// MemberId at index 1, both 32-bit integers.
    /// </summary>
    public sealed class KickoutFamilyRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.KickoutFamilyRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.KickoutFamilyRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode goes first, so a reader that gets only one entry still learns the outcome,
            // with MemberId left at 0.
            writer.Write(value.ErrorCode);
            writer.Write(value.MemberId);
        }

        public global::Models.Msgs.KickoutFamilyRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __MemberId__ = default(int);

            // Index 0 fills ErrorCode and index 1 fills MemberId. Any further entries go to Skip
            // so the reader stays aligned.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.KickoutFamilyRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MemberId = __MemberId__;
            return ____result;
        }
    }
    /// <summary>
    /// Pairs a 32-bit MemberId at index 0 with a FamilyIdentity at index 1. The identity is encoded
    /// by whatever formatter the resolver returns for that type.
    /// </summary>
    public sealed class ModifyFamilyIdentityReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyFamilyIdentityReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyFamilyIdentityReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.MemberId);
            // GetFormatterWithVerify throws if the resolver in options has no formatter for
            // FamilyIdentity, so both ends need that type registered with their resolver. The
            // identity's own encoding becomes the second array entry in place.
            formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Serialize(ref writer, value.Identity, options);
        }

        public global::Models.Msgs.ModifyFamilyIdentityReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MemberId__ = default(int);
            // default(FamilyIdentity) is what Identity holds when the sender's array ends after
            // MemberId.
            var __Identity__ = default(global::Models.FamilyIdentity);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        // The nested formatter reads exactly one MessagePack value, however large,
                        // so the reader is positioned at the next entry when the loop moves on.
                        __Identity__ = formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.ModifyFamilyIdentityReqMsg();
            ____result.MemberId = __MemberId__;
            ____result.Identity = __Identity__;
            return ____result;
        }
    }
    /// <summary>
    /// Reply to an identity change with ErrorCode at index 0 and MemberId at index 1. The identity
    /// itself is not sent back in this message.
    /// </summary>
    public sealed class ModifyFamilyIdentityRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyFamilyIdentityRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyFamilyIdentityRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Written in the order that the case labels below read them back: 0 then 1.
            writer.Write(value.ErrorCode);
            writer.Write(value.MemberId);
        }

        public global::Models.Msgs.ModifyFamilyIdentityRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __MemberId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.ModifyFamilyIdentityRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.MemberId = __MemberId__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is a Condition string at index 0 and a 64-bit FamilyId at index 1.
    /// </summary>
    public sealed class SearchFamiliesReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SearchFamiliesReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SearchFamiliesReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // The string goes through the resolver's string formatter, not writer.Write. With the
            // library's built-in string formatter, a null Condition is written as nil and read
            // back as null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Condition, options);
            // FamilyId is a long. The writer picks the smallest integer encoding that holds the
            // value, so an id of 7 still takes a single byte.
            writer.Write(value.FamilyId);
        }
        public global::Models.Msgs.SearchFamiliesReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Condition__ = default(string);
            var __FamilyId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Condition stays null both when the sender omitted index 0 entirely and
                        // when it sent nil for it.
                        __Condition__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        // Read as Int64 to match the long written at index 1. An Int32 read would
                        // throw for any id outside the 32-bit range.
                        __FamilyId__ = reader.ReadInt64();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.SearchFamiliesReqMsg();
            ____result.Condition = __Condition__;
            ____result.FamilyId = __FamilyId__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is ErrorCode at index 0 and a list of FamilySearchResult at index 1.
    /// </summary>
    public sealed class SearchFamiliesRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SearchFamiliesRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SearchFamiliesRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The whole list counts as one outer entry. With the built-in list formatter it has
            // its own array header followed by each result, and a null list is written as nil.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.FamilySearchResult>>().Serialize(ref writer, value.SearchResults, options);
        }

        public global::Models.Msgs.SearchFamiliesRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // SearchResults is left null if the sender stopped after ErrorCode, so code reading it
            // must allow for null as well as for an empty list.
            var __SearchResults__ = default(global::System.Collections.Generic.List<global::Models.FamilySearchResult>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        continue;
                    case 1:
                        // Each FamilySearchResult inside the list is decoded by the formatter the
                        // resolver supplies. An unregistered element type makes this call throw
                        // rather than skip the list.
                        __SearchResults__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.FamilySearchResult>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.SearchFamiliesRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.SearchResults = __SearchResults__;
            return ____result;
        }
    }
    /// <summary>
    /// A one-entry array holding a Family. Its inner layout is defined entirely by the Family
    /// formatter from the resolver.
    /// </summary>
    public sealed class NotifyJoinFamilyMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyJoinFamilyMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyJoinFamilyMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Family is handed to the resolver's formatter as is, so what a null Family becomes on
            // the wire depends on that formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.Family>().Serialize(ref writer, value.Family, options);
        }
        public global::Models.Msgs.NotifyJoinFamilyMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Family__ = default(global::Models.Family);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // One call reads the whole nested Family value. Any later indexes go to
                        // Skip.
                        __Family__ = formatterResolver.GetFormatterWithVerify<global::Models.Family>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyJoinFamilyMsg();
            ____result.Family = __Family__;
            return ____result;
        }
    }

    /// <summary>
    /// Carries no fields. Its wire form is an empty array, the single byte 0x90.
    /// </summary>
    public sealed class NotifyKickedoutFamilyMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyKickedoutFamilyMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyKickedoutFamilyMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // A header of zero with nothing after it. An array is still written so that the
            // reading side always finds the header its Deserialize expects.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.NotifyKickedoutFamilyMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();

            // Every entry is skipped, so a sender that adds fields later still decodes here into
            // an empty message.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The result carries no data: the only information this message conveys is its type.
            var ____result = new global::Models.Msgs.NotifyKickedoutFamilyMsg();
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is a one-entry array holding the Name string at index 0.
    /// </summary>
    public sealed class ModifyFamilyNameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyFamilyNameReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyFamilyNameReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Name is written through the resolver's string formatter, which also decides how a
            // null Name is encoded.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
        }

        public global::Models.Msgs.ModifyFamilyNameReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Name__ = default(string);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Name keeps its null default if the array is empty.
                        __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifyFamilyNameReqMsg();
            ____result.Name = __Name__;
            return ____result;
        }
    }
    /// <summary>
    /// Reply carrying only an ErrorCode, as a 32-bit integer at index 0.
    /// </summary>
    public sealed class ModifyFamilyNameRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyFamilyNameRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.ModifyFamilyNameRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.ModifyFamilyNameRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws on an entry that is not an integer, which fails the
                        // whole message rather than yielding a default code.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifyFamilyNameRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is a one-entry array with InvitedUserId as a 32-bit integer at index 0.
    /// </summary>
    public sealed class InviteJoinMyFamilyReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.InviteJoinMyFamilyReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.InviteJoinMyFamilyReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.InvitedUserId);
        }

        public global::Models.Msgs.InviteJoinMyFamilyReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __InvitedUserId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // An empty array leaves InvitedUserId at 0, because the loop body never
                        // runs.
                        __InvitedUserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.InviteJoinMyFamilyReqMsg();
            ____result.InvitedUserId = __InvitedUserId__;
            return ____result;
        }
    }
    /// <summary>
    /// Reply with ErrorCode alone at index 0. Its layout matches the name-change and
    /// invite-rejection responses.
    /// </summary>
    public sealed class InviteJoinMyFamilyRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.InviteJoinMyFamilyRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.InviteJoinMyFamilyRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.InviteJoinMyFamilyRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.InviteJoinMyFamilyRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is a one-entry array with FamilyId as a 64-bit integer at index 0.
    /// </summary>
    public sealed class AcceptJoinFamilyInviteReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AcceptJoinFamilyInviteReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.AcceptJoinFamilyInviteReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.FamilyId);
        }
        public global::Models.Msgs.AcceptJoinFamilyInviteReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __FamilyId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt64 accepts any integer encoding the writer chose for the long,
                        // from one-byte fixints up to the full eight-byte form.
                        __FamilyId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.AcceptJoinFamilyInviteReqMsg();
            ____result.FamilyId = __FamilyId__;
            return ____result;
        }
    }
    /// <summary>
    /// Wire layout is ErrorCode at index 0 and a Family at index 1, the family being encoded by the
    /// resolver's Family formatter.
    /// </summary>
    public sealed class AcceptJoinFamilyInviteRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AcceptJoinFamilyInviteRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.AcceptJoinFamilyInviteRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Family is written even when ErrorCode reports a failure, so the array length stays
            // two either way.
            formatterResolver.GetFormatterWithVerify<global::Models.Family>().Serialize(ref writer, value.Family, options);
        }

        public global::Models.Msgs.AcceptJoinFamilyInviteRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Family__ = default(global::Models.Family);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        continue;
                    case 1:
                        // If the sender stopped after ErrorCode, Family stays null. Callers should
                        // check it before use.
                        __Family__ = formatterResolver.GetFormatterWithVerify<global::Models.Family>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.AcceptJoinFamilyInviteRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Family = __Family__;
            return ____result;
        }
    }
    /// <summary>
    /// Same layout as the invite-acceptance request: a single 64-bit FamilyId at index 0.
    /// </summary>
    public sealed class RejectJoinFamilyInviteReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RejectJoinFamilyInviteReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.RejectJoinFamilyInviteReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.FamilyId);
        }
        public global::Models.Msgs.RejectJoinFamilyInviteReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __FamilyId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // FamilyId is read as Int64 to match the long written by Serialize above.
                        __FamilyId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RejectJoinFamilyInviteReqMsg();
            ____result.FamilyId = __FamilyId__;
            return ____result;
        }
    }
    /// <summary>
    /// Reply with ErrorCode alone at index 0, as a 32-bit integer.
    /// </summary>
    public sealed class RejectJoinFamilyInviteRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RejectJoinFamilyInviteRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.RejectJoinFamilyInviteRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.RejectJoinFamilyInviteRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RejectJoinFamilyInviteRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

    /// <summary>
    /// Wire layout is a 32-bit MemberId at index 0 and a NickName string at index 1.
    /// </summary>
    public sealed class SystemMessageJoinFamilyMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SystemMessageJoinFamilyMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SystemMessageJoinFamilyMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.MemberId);
            // NickName passes through the resolver's string formatter. That formatter, not this
            // class, decides how a null or empty name is encoded.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
        }

        public global::Models.Msgs.SystemMessageJoinFamilyMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MemberId__ = default(int);
            var __NickName__ = default(string);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        // NickName stays null if the array ends after MemberId.
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.SystemMessageJoinFamilyMsg();
            ____result.MemberId = __MemberId__;
            ____result.NickName = __NickName__;
            return ____result;
        }
    }
    /// <summary>
    /// A four-entry array: MemberId, NickName, then the old identity and the new identity, in that
    /// order.
    /// </summary>
    public sealed class SystemMessageModifyFamilyIdentityMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SystemMessageModifyFamilyIdentityMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SystemMessageModifyFamilyIdentityMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count of four must track the four values written below. Adding or
            // removing one without changing this count would misalign every message that follows
            // in the stream.
            writer.WriteArrayHeader(4);
            writer.Write(value.MemberId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            // Old and new identity use the same formatter and are told apart only by position,
            // index 2 then index 3. Swapping these two lines would silently swap them on the
            // reading side.
            formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Serialize(ref writer, value.OldIdentity, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Serialize(ref writer, value.NewIdentity, options);
        }

        public global::Models.Msgs.SystemMessageModifyFamilyIdentityMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MemberId__ = default(int);
            var __NickName__ = default(string);
            var __OldIdentity__ = default(global::Models.FamilyIdentity);
            // Any identity whose index is missing from the input keeps default(FamilyIdentity).
            // For example, a two-entry array leaves both identities at their default.
            var __NewIdentity__ = default(global::Models.FamilyIdentity);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        // Cases 2 and 3 must stay in the same order as the Serialize calls above,
                        // because nothing on the wire marks which identity is the old one.
                        __OldIdentity__ = formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        __NewIdentity__ = formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.SystemMessageModifyFamilyIdentityMsg();
            ____result.MemberId = __MemberId__;
            ____result.NickName = __NickName__;
            ____result.OldIdentity = __OldIdentity__;
            ____result.NewIdentity = __NewIdentity__;
            return ____result;
        }
    }

    /// <summary>
    /// Same layout as the join system message: a 32-bit MemberId at index 0 and a NickName string
    /// at index 1.
    /// </summary>
    public sealed class SystemMessageLeaveFamilyMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SystemMessageLeaveFamilyMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SystemMessageLeaveFamilyMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.MemberId);
            // The writes follow the field order that Deserialize reads: MemberId first, then
            // NickName.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
        }

        public global::Models.Msgs.SystemMessageLeaveFamilyMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __MemberId__ = default(int);
            var __NickName__ = default(string);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MemberId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Entries after NickName are skipped, so a longer array from a newer
                        // sender still yields MemberId and NickName.
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new global::Models.Msgs.SystemMessageLeaveFamilyMsg();
            ____result.MemberId = __MemberId__;
            ____result.NickName = __NickName__;
            return ____result;
        }
    }
}
