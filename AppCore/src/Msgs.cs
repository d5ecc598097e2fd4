/*
 * Converts the game's request, response and notification messages to and from MessagePack binary
 * form, with one sealed formatter per message type. Each Serialize writes an array header holding
 * the field count, then the fields in a fixed position order. The matching Deserialize reads that
 * header and walks positions 0 to n-1. It stores each known position in a local, skips any
 * position it does not know, and builds the message with an object initializer. DateTime,
 * TimeSpan, lists, strings, byte arrays and model types are handed to formatters taken from
 * options.Resolver, so the resolver must supply those types. Positions are the wire contract: a
 * field's index in Serialize must equal its case label in Deserialize, and both ends of a
 * connection must agree on them.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Collections.Generic;


namespace AppCore
{
    namespace Formatters
    {
        namespace Models
        {
            namespace Msgs
            {
                /// <summary>
                /// Maps NotifyLastStandSpawnerIntervalChangedMsg to a three-element array: position
                /// 0 holds the old interval, position 1 the new interval, and position 2 the spawn
                /// time.
                /// </summary>
                public sealed class NotifyLastStandSpawnerIntervalChangedMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg>
                {
                    /// <summary>
                    /// Writes nothing but the array, so the message's shape on the wire is only the
                    /// order of these three values.
                    /// </summary>
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        // The resolver is read once and reused for each non-primitive field.
                        // GetFormatterWithVerify throws when no formatter is registered for the
                        // requested type; it does not return null.
                        IFormatterResolver formatterResolver = options.Resolver;
                        // The header count must equal the number of values written below. If it
                        // says 3 and only two follow, the reader consumes the first element of
                        // whatever comes next as SpawnTime.
                        writer.WriteArrayHeader(3);
                        // Write(long) picks the smallest MessagePack integer encoding for the
                        // value. An interval of 5 takes one byte, while a value above the 32-bit
                        // range takes nine.
                        writer.Write(value.OldInterval);
                        writer.Write(value.NewInterval);
                        // DateTime goes through the resolver's formatter, so its wire form depends
                        // on which DateTime formatter the options carry. The reading side must use
                        // options with a compatible one.
                        formatterResolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.SpawnTime, options);
                    }

                    /// <summary>
                    /// Reads by position: element i goes to the field whose case label is i,
                    /// whatever count the writer sent.
                    /// </summary>
                    public global::Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        // A nil where the array should be raises InvalidOperationException; no
                        // null or default message is returned. Callers should therefore never
                        // expect null from this method.
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // arrayHeader is the sender's element count and alone bounds the loop. It
                        // may be smaller or larger than the three positions this type knows.
                        int arrayHeader = reader.ReadArrayHeader();
                        // Locals start at their defaults, so any position the sender left out
                        // comes out as 0, or as default(DateTime), which equals DateTime.MinValue.
                        long __OldInterval__ = default;
                        long __NewInterval__ = default;
                        System.DateTime __SpawnTime__ = default;
                        // With a header of 2, OldInterval and NewInterval are filled and SpawnTime
                        // stays at default. With a header of 5, all three are filled and positions
                        // 3 and 4 are skipped.
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    // ReadInt64 accepts any MessagePack integer encoding whose
                                    // value fits in a long, which pairs with the compact encoding
                                    // Write(long) chose.
                                    __OldInterval__ = reader.ReadInt64();
                                    continue;
                                case 1:
                                    __NewInterval__ = reader.ReadInt64();
                                    continue;
                                case 2:
                                    __SpawnTime__ = formatterResolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                                    continue;
                                // Skip consumes one whole element, including any nested array or
                                // map, so the reader lands on the start of the next position.
                                // Without it, the bytes of an unknown element would be misread as
                                // the next field.
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The message is built only after every element has been consumed, so the
                        // reader leaves this method positioned just past the array.
                        global::Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg result = new(){ OldInterval = __OldInterval__, NewInterval = __NewInterval__, SpawnTime = __SpawnTime__ };
                        return result;
                    }
                }

                /// <summary>
                /// Request carrying only the chosen attack mode, as a one-element array at position
                /// 0.
                /// </summary>
                public sealed class LastStandChangeAttackModeReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LastStandChangeAttackModeReqMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.LastStandChangeAttackModeReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(1);
                        // LastStandAttackMode is not written directly; the resolver's registered
                        // formatter decides how it is encoded, and the reader must use the same
                        // resolver setup.
                        formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Serialize(ref writer, value.AttackMode, options);
                    }

                    public global::Models.Msgs.LastStandChangeAttackModeReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            // Same nil rule as the other formatters in this file: a nil payload is
                            // an error, not an empty request.
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // If the sender sends an empty array, the loop never runs and AttackMode
                        // stays at default(LastStandAttackMode).
                        global::Models.LastStandAttackMode __AttackMode__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    // The mode formatter must consume exactly one element, or the
                                    // following positions and the next message would be
                                    // misaligned.
                                    __AttackMode__ = formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // Only AttackMode is set; the message's other members, if any, keep
                        // whatever their initializers give them.
                        global::Models.Msgs.LastStandChangeAttackModeReqMsg result = new(){ AttackMode = __AttackMode__ };
                        return result;
                    }
                }

                /// <summary>
                /// Response to the attack-mode change: ErrorCode at position 0 and the resulting
                /// AttackMode at position 1.
                /// </summary>
                public sealed class LastStandChangeAttackModeRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LastStandChangeAttackModeRspMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.LastStandChangeAttackModeRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // Two elements are always written, even when ErrorCode signals failure, so
                        // readers can rely on both positions being present.
                        writer.WriteArrayHeader(2);
                        // ErrorCode is an int written with the compact integer encoding, so small
                        // codes such as 0 take a single byte.
                        writer.Write(value.ErrorCode);
                        formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Serialize(ref writer, value.AttackMode, options);
                    }

                    public global::Models.Msgs.LastStandChangeAttackModeRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // Missing positions fall back to defaults; an empty array yields ErrorCode
                        // 0 and a default AttackMode.
                        int __ErrorCode__ = default;
                        global::Models.LastStandAttackMode __AttackMode__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    // ReadInt32 fails if the stored integer does not fit in an
                                    // int. For example, 3,000,000,000 written as a uint32 cannot
                                    // be read here.
                                    __ErrorCode__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // Position 1 is read through the same resolver lookup that
                                    // Serialize used, so the mode's encoding round-trips only when
                                    // both sides register the same formatter.
                                    __AttackMode__ = formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The response is assembled from the two locals, so a short array produces
                        // a partly defaulted response rather than an error.
                        global::Models.Msgs.LastStandChangeAttackModeRspMsg result = new(){ ErrorCode = __ErrorCode__, AttackMode = __AttackMode__ };
                        return result;
                    }
                }

                /// <summary>
                /// Notification of a user's attack mode: UserId at position 0 and AttackMode at
                /// position 1. Its bytes match the response layout above, so the message type must
                /// be known before this formatter is chosen.
                /// </summary>
                public sealed class NotifyLastStandAttackModeChangedMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLastStandAttackModeChangedMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyLastStandAttackModeChangedMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // The header of 2 must stay in step with the two case labels in
                        // Deserialize; appending a field means adding case 2 there as well.
                        writer.WriteArrayHeader(2);
                        // UserId is an int and uses the same compact encoding as ErrorCode in the
                        // response, so the two are indistinguishable on the wire.
                        writer.Write(value.UserId);
                        formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Serialize(ref writer, value.AttackMode, options);
                    }

                    public global::Models.Msgs.NotifyLastStandAttackModeChangedMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // Defaults to 0 when the sender omits position 0, which happens only with
                        // an empty array.
                        int __UserId__ = default;
                        global::Models.LastStandAttackMode __AttackMode__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    // The int range applies here too: a user id written as a value
                                    // beyond int.MaxValue makes this read throw.
                                    __UserId__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    __AttackMode__ = formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // Copies both locals into a new message. Nothing is validated, so a UserId
                        // of 0 from a short array is passed on as-is.
                        global::Models.Msgs.NotifyLastStandAttackModeChangedMsg result = new(){ UserId = __UserId__, AttackMode = __AttackMode__ };
                        return result;
                    }
                }

                /// <summary>
                /// Notification that a user's attack targets changed: UserId at position 0 and a
                /// list of int target ids at position 1.
                /// </summary>
                public sealed class NotifyLastStandAttackTargetsChangedMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLastStandAttackTargetsChangedMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyLastStandAttackTargetsChangedMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(2);
                        writer.Write(value.UserId);
                        // The list goes through the resolver's List<int> formatter. With the
                        // standard MessagePack collection formatters, a null list is written as
                        // nil and an empty list as a zero-length array.
                        formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Serialize(ref writer, value.AttackTargetUnions, options);
                    }

                    public global::Models.Msgs.NotifyLastStandAttackTargetsChangedMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // A sender with more than two elements has the extras skipped, so
                        // appending fields on the sending side does not break this reader.
                        int arrayHeader = reader.ReadArrayHeader();
                        int __UserId__ = default;
                        // Stays null when position 1 is absent or holds nil, so consumers of
                        // AttackTargetUnions must handle null as well as an empty list.
                        System.Collections.Generic.List<int> __AttackTargetUnions__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __UserId__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // A nil here yields a null list, not an empty one. With a list
                                    // [3, 7], the result is a new List<int> holding 3 and 7.
                                    __AttackTargetUnions__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The deserialized list becomes the message's list directly; no copy is
                        // made in this method.
                        global::Models.Msgs.NotifyLastStandAttackTargetsChangedMsg result = new(){ UserId = __UserId__, AttackTargetUnions = __AttackTargetUnions__ };
                        return result;
                    }
                }

                /// <summary>
                /// Same two-position layout as the targets-changed notification, UserId then a list
                /// of target ids. Only the message type tells the two apart.
                /// </summary>
                public sealed class NotifyLastStandLaunchAttackMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLastStandLaunchAttackMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyLastStandLaunchAttackMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // The header count of 2 is the only framing; a reader expecting more
                        // positions simply leaves them at default.
                        writer.WriteArrayHeader(2);
                        writer.Write(value.UserId);
                        // Null and empty lists are encoded differently (nil versus an empty
                        // array), and that difference survives the round trip.
                        formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Serialize(ref writer, value.AttackTargetUnions, options);
                    }

                    public global::Models.Msgs.NotifyLastStandLaunchAttackMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // The loop runs once per sent element, so two elements fill both fields
                        // and zero elements fill neither.
                        int arrayHeader = reader.ReadArrayHeader();
                        int __UserId__ = default;
                        System.Collections.Generic.List<int> __AttackTargetUnions__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __UserId__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // The list formatter reads the list's own array header, so its
                                    // length is independent of this message's header count.
                                    __AttackTargetUnions__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // AttackTargetUnions may be null here when the sender omitted or nulled
                        // it.
                        global::Models.Msgs.NotifyLastStandLaunchAttackMsg result = new(){ UserId = __UserId__, AttackTargetUnions = __AttackTargetUnions__ };
                        return result;
                    }
                }

                /// <summary>
                /// Notification that a player is out: UserId at position 0, CompleteTime at
                /// position 1, and the list of attacker ids at position 2.
                /// </summary>
                public sealed class NotifyPlayerOutMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyPlayerOutMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyPlayerOutMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // Three elements are written in a fixed order. CompleteTime sits between
                        // the other two, so reordering would move Attackers off position 2 and
                        // break readers keyed on it.
                        writer.WriteArrayHeader(3);
                        writer.Write(value.UserId);
                        // CompleteTime uses the resolver's DateTime formatter, the same lookup the
                        // spawner-interval message uses for SpawnTime.
                        formatterResolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.CompleteTime, options);
                        // Attackers may be null; the list formatter is responsible for writing
                        // that as nil.
                        formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Serialize(ref writer, value.Attackers, options);
                    }

                    public global::Models.Msgs.NotifyPlayerOutMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // With a header of 2, UserId and CompleteTime are filled and Attackers
                        // stays null.
                        int arrayHeader = reader.ReadArrayHeader();
                        int __UserId__ = default;
                        System.DateTime __CompleteTime__ = default;
                        // The null default distinguishes an absent attacker list from an empty
                        // one, and consumers must allow for both.
                        System.Collections.Generic.List<int> __Attackers__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __UserId__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // Position 1 must be a DateTime in the encoding the resolver
                                    // expects; any other element type makes the DateTime formatter
                                    // throw.
                                    __CompleteTime__ = formatterResolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                                    continue;
                                case 2:
                                    // Read last, after CompleteTime has been fully consumed, so
                                    // the reader is aligned on the list's header.
                                    __Attackers__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // All three values come from the loop. A longer array from a newer sender
                        // leaves only the first three positions in the result.
                        global::Models.Msgs.NotifyPlayerOutMsg result = new(){ UserId = __UserId__, CompleteTime = __CompleteTime__, Attackers = __Attackers__ };
                        return result;
                    }
                }

                /// <summary>
                /// Settlement notification for a finished fight, with fourteen positions. Positions
                /// 0 to 9 are scalar scores and flags; positions 10 to 13 are a list, a string, a
                /// byte array and a nested PlayerInfo.
                /// </summary>
                public sealed class NotifyLastStandSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLastStandSettleMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyLastStandSettleMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // Fourteen covers positions 0 through 13 below. Adding a field means
                        // raising this count, appending the write at the end, and adding a case
                        // with the same index in Deserialize.
                        writer.WriteArrayHeader(14);
                        // FightId is a long at position 0, while every other numeric field in this
                        // message is an int.
                        writer.Write(value.FightId);
                        writer.Write(value.UserId);
                        // RankScore, EraseScore, FightScore, MaxCombo, EraseCellCount and Ranking
                        // occupy positions 2 to 7 in this order. Since all are ints, a swap would
                        // go unnoticed on the wire and silently exchange values.
                        writer.Write(value.RankScore);
                        writer.Write(value.EraseScore);
                        writer.Write(value.FightScore);
                        writer.Write(value.MaxCombo);
                        writer.Write(value.EraseCellCount);
                        writer.Write(value.Ranking);
                        // IsWin at position 8 is a MessagePack boolean. ReadBoolean on the other
                        // side throws if an integer appears in its place.
                        writer.Write(value.IsWin);
                        writer.Write(value.DivisionExp);
                        // DefeatedUnionsId is written through the list formatter, so a null list
                        // and an empty list stay distinct.
                        formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Serialize(ref writer, value.DefeatedUnionsId, options);
                        // DroppedBoxDefineName may be null; the standard string formatter writes
                        // nil for null and returns null when reading nil.
                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
                        // ReplayData is a byte array, written by the standard byte-array formatter
                        // as a single binary blob: n bytes of replay cost n bytes plus a short
                        // length prefix.
                        formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ReplayData, options);
                        // PlayerInfo is written last, by its own formatter, inside this same
                        // array. Its whole nested structure counts as one element at position 13.
                        formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
                    }

                    public global::Models.Msgs.NotifyLastStandSettleMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // A sender's header of 10 fills FightId through DivisionExp and leaves the
                        // list, name, replay data and PlayerInfo at their defaults.
                        int arrayHeader = reader.ReadArrayHeader();
                        // Each local mirrors one position and starts at its type's default, so an
                        // omitted int field reads as 0 and an omitted bool as false.
                        long __FightId__ = default;
                        int __UserId__ = default;
                        int __RankScore__ = default;
                        int __EraseScore__ = default;
                        int __FightScore__ = default;
                        int __MaxCombo__ = default;
                        int __EraseCellCount__ = default;
                        int __Ranking__ = default;
                        bool __IsWin__ = default;
                        int __DivisionExp__ = default;
                        System.Collections.Generic.List<int> __DefeatedUnionsId__ = default;
                        string __DroppedBoxDefineName__ = default;
                        byte[] __ReplayData__ = default;
                        global::Models.PlayerInfo __PlayerInfo__ = default;
                        // The loop runs arrayHeader times. With the full fourteen elements every
                        // case from 0 to 13 is hit once, in order.
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    // Position 0 is read as a 64-bit integer, which matches the
                                    // long written by Serialize.
                                    __FightId__ = reader.ReadInt64();
                                    continue;
                                case 1:
                                    __UserId__ = reader.ReadInt32();
                                    continue;
                                case 2:
                                    __RankScore__ = reader.ReadInt32();
                                    continue;
                                case 3:
                                    __EraseScore__ = reader.ReadInt32();
                                    continue;
                                case 4:
                                    __FightScore__ = reader.ReadInt32();
                                    continue;
                                case 5:
                                    __MaxCombo__ = reader.ReadInt32();
                                    continue;
                                case 6:
                                    __EraseCellCount__ = reader.ReadInt32();
                                    continue;
                                case 7:
                                    __Ranking__ = reader.ReadInt32();
                                    continue;
                                case 8:
                                    // ReadBoolean accepts only MessagePack true or false, so
                                    // position 8 must carry a boolean.
                                    __IsWin__ = reader.ReadBoolean();
                                    continue;
                                case 9:
                                    // Position 9, DivisionExp, is the last scalar; from here on
                                    // each position is decoded by a resolver-supplied formatter.
                                    __DivisionExp__ = reader.ReadInt32();
                                    continue;
                                case 10:
                                    __DefeatedUnionsId__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                                    continue;
                                case 11:
                                    __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                    continue;
                                case 12:
                                    // Reading nil yields a null array; otherwise the whole binary
                                    // payload is read into a new byte array.
                                    __ReplayData__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                                    continue;
                                case 13:
                                    // The PlayerInfo formatter must consume its entire nested
                                    // value, so that a fifteenth element sent by a newer peer is
                                    // skipped from the right place.
                                    __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // All fourteen locals are copied into the message in one initializer.
                        // Values from a short array stay at the defaults set above.
                        global::Models.Msgs.NotifyLastStandSettleMsg result = new(){ FightId = __FightId__, UserId = __UserId__, RankScore = __RankScore__, EraseScore = __EraseScore__, FightScore = __FightScore__, MaxCombo = __MaxCombo__, EraseCellCount = __EraseCellCount__, Ranking = __Ranking__, IsWin = __IsWin__, DivisionExp = __DivisionExp__, DefeatedUnionsId = __DefeatedUnionsId__, DroppedBoxDefineName = __DroppedBoxDefineName__, ReplayData = __ReplayData__, PlayerInfo = __PlayerInfo__ };
                        return result;
                    }
                }

                /// <summary>
                /// Settlement for a guide fight, with eight positions of mixed types. Position
                /// order is not grouped by type, so the case labels are the only reference for
                /// which slot holds what.
                /// </summary>
                public sealed class NotifyGuideFightSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyGuideFightSettleMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyGuideFightSettleMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(8);
                        // WinnerUnion is the int at position 0.
                        writer.Write(value.WinnerUnion);
                        // SpentTime uses the resolver's TimeSpan formatter at position 1; the
                        // reader must resolve the same formatter.
                        formatterResolver.GetFormatterWithVerify<System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
                        // FightId is a long at position 2, not at position 0 as in the last-stand
                        // settlement.
                        writer.Write(value.FightId);
                        // RaceRecord is a nested LineGridRace written by its own formatter, and it
                        // occupies exactly one position, 3.
                        formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Serialize(ref writer, value.RaceRecord, options);
                        // Quitted at position 4 and BattleEnded at position 7 are separate
                        // booleans with separate positions.
                        writer.Write(value.Quitted);
                        writer.Write(value.TargetUserId);
                        // MapName may be null and is written through the string formatter at
                        // position 6.
                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
                        writer.Write(value.BattleEnded);
                    }

                    public global::Models.Msgs.NotifyGuideFightSettleMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // A short array leaves the later positions at default. A header of 4, for
                        // example, gives Quitted false, TargetUserId 0, MapName null and
                        // BattleEnded false.
                        int arrayHeader = reader.ReadArrayHeader();
                        int __WinnerUnion__ = default;
                        System.TimeSpan __SpentTime__ = default;
                        long __FightId__ = default;
                        global::Models.LineGridRace __RaceRecord__ = default;
                        bool __Quitted__ = default;
                        int __TargetUserId__ = default;
                        string __MapName__ = default;
                        bool __BattleEnded__ = default;
                        // The element count drives the loop, so positions beyond 7 sent by a newer
                        // peer are consumed by Skip.
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __WinnerUnion__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // Position 1 must be a TimeSpan in the resolver's encoding, or
                                    // the TimeSpan formatter throws.
                                    __SpentTime__ = formatterResolver.GetFormatterWithVerify<System.TimeSpan>().Deserialize(ref reader, options);
                                    continue;
                                case 2:
                                    __FightId__ = reader.ReadInt64();
                                    continue;
                                case 3:
                                    // The LineGridRace formatter reads its whole nested value
                                    // before control returns to the loop.
                                    __RaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Deserialize(ref reader, options);
                                    continue;
                                case 4:
                                    __Quitted__ = reader.ReadBoolean();
                                    continue;
                                case 5:
                                    __TargetUserId__ = reader.ReadInt32();
                                    continue;
                                case 6:
                                    __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                    continue;
                                case 7:
                                    // BattleEnded is read as a strict boolean, like Quitted at
                                    // position 4.
                                    __BattleEnded__ = reader.ReadBoolean();
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // Builds the settlement from all eight locals. No cross-checks are made
                        // between the flags and WinnerUnion.
                        global::Models.Msgs.NotifyGuideFightSettleMsg result = new(){ WinnerUnion = __WinnerUnion__, SpentTime = __SpentTime__, FightId = __FightId__, RaceRecord = __RaceRecord__, Quitted = __Quitted__, TargetUserId = __TargetUserId__, MapName = __MapName__, BattleEnded = __BattleEnded__ };
                        return result;
                    }
                }

                /// <summary>
                /// Request with no fields; it is encoded as an empty array.
                /// </summary>
                public sealed class SkipGuideFightReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SkipGuideFightReqMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SkipGuideFightReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        // An empty array header, rather than nil, is written so the reader's nil
                        // check accepts it. In MessagePack this takes one byte.
                        writer.WriteArrayHeader(0);
                    }

                    public global::Models.Msgs.SkipGuideFightReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // The header is still read so the payload is consumed even though the
                        // message has no fields.
                        int arrayHeader = reader.ReadArrayHeader();
                        // Every element a sender includes is skipped, so a peer that adds fields
                        // to this request can still be read here.
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            reader.Skip();
                        }

                        // The request is created with no data copied from the stream.
                        global::Models.Msgs.SkipGuideFightReqMsg result = new();
                        return result;
                    }
                }

                /// <summary>
                /// Response carrying only an ErrorCode at position 0.
                /// </summary>
                public sealed class SkipGuideFightRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SkipGuideFightRspMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.SkipGuideFightRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        // A one-element array, even though the response has a single field, keeps
                        // the same positional framing as every other message.
                        writer.WriteArrayHeader(1);
                        writer.Write(value.ErrorCode);
                    }

                    public global::Models.Msgs.SkipGuideFightRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // An empty array leaves ErrorCode at 0.
                        int __ErrorCode__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ErrorCode__ = reader.ReadInt32();
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // Only ErrorCode is set from the stream.
                        global::Models.Msgs.SkipGuideFightRspMsg result = new(){ ErrorCode = __ErrorCode__ };
                        return result;
                    }
                }

                /// <summary>
                /// Request carrying a ServerName string at position 0.
                /// </summary>
                public sealed class EnterGameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.EnterGameReqMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.EnterGameReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(1);
                        // A null ServerName is passed to the string formatter, which writes nil.
                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServerName, options);
                    }

                    public global::Models.Msgs.EnterGameReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // Stays null if the sender sends an empty array or nil at position 0, so
                        // consumers must allow a null server name.
                        string __ServerName__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ServerName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The string read from the stream is assigned directly with no trimming or
                        // checks.
                        global::Models.Msgs.EnterGameReqMsg result = new(){ ServerName = __ServerName__ };
                        return result;
                    }
                }

                /// <summary>
                /// Response to entering the game: ErrorCode at position 0, a nested Player at
                /// position 1 and a nested Family at position 2.
                /// </summary>
                public sealed class EnterGameRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.EnterGameRspMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.EnterGameRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(3);
                        writer.Write(value.ErrorCode);
                        // Player and Family are written by their own formatters in the same
                        // stream, and each must be complete before the next position starts.
                        formatterResolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
                        // Family is written even when ErrorCode signals failure. The payload shape
                        // stays the same; a null is left for its formatter to encode.
                        formatterResolver.GetFormatterWithVerify<global::Models.Family>().Serialize(ref writer, value.Family, options);
                    }

                    public global::Models.Msgs.EnterGameRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // With a header of 1, only ErrorCode is read and Player and Family stay at
                        // their defaults.
                        int arrayHeader = reader.ReadArrayHeader();
                        int __ErrorCode__ = default;
                        global::Models.Player __Player__ = default;
                        global::Models.Family __Family__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ErrorCode__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // The Player formatter consumes its whole nested value, which
                                    // leaves the reader on position 2.
                                    __Player__ = formatterResolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                                    continue;
                                case 2:
                                    // Family is read last. Any further elements after it fall to
                                    // the default case and are skipped.
                                    __Family__ = formatterResolver.GetFormatterWithVerify<global::Models.Family>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // All three values come from the loop, so a short array gives a response
                        // with default Player and Family.
                        global::Models.Msgs.EnterGameRspMsg result = new(){ ErrorCode = __ErrorCode__, Player = __Player__, Family = __Family__ };
                        return result;
                    }
                }

                /// <summary>
                /// Same layout as the enter-game request: a single ServerName string at position 0.
                /// </summary>
                public sealed class LeaveGameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveGameReqMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.LeaveGameReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(1);
                        // ServerName is written through the string formatter, so null becomes nil.
                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServerName, options);
                    }

                    public global::Models.Msgs.LeaveGameReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // Null when the sender omitted position 0 or sent nil there.
                        string __ServerName__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ServerName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The server name is copied straight into the request.
                        global::Models.Msgs.LeaveGameReqMsg result = new(){ ServerName = __ServerName__ };
                        return result;
                    }
                }

                /// <summary>
                /// Response with only an ErrorCode at position 0, the same layout as the
                /// skip-guide-fight response.
                /// </summary>
                public sealed class LeaveGameRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveGameRspMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.LeaveGameRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(1);
                        // A compact int write: a code of 0 takes one byte.
                        writer.Write(value.ErrorCode);
                    }

                    public global::Models.Msgs.LeaveGameRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        // Defaults to 0 when the array is empty.
                        int __ErrorCode__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ErrorCode__ = reader.ReadInt32();
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // The response holds only ErrorCode.
                        global::Models.Msgs.LeaveGameRspMsg result = new(){ ErrorCode = __ErrorCode__ };
                        return result;
                    }
                }

                /// <summary>
                /// Request with no fields, encoded as an empty array in the same way as the
                /// skip-guide-fight request.
                /// </summary>
                public sealed class UpdateTokenReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UpdateTokenReqMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.UpdateTokenReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        // An empty array, not nil, is written, so the reader's nil check does not
                        // reject the payload.
                        writer.WriteArrayHeader(0);
                    }

                    public global::Models.Msgs.UpdateTokenReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        // The header is read and each element is skipped, so any extra fields from
                        // a sender are tolerated.
                        int arrayHeader = reader.ReadArrayHeader();
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            reader.Skip();
                        }

                        // The request is created fresh; nothing from the stream is used.
                        global::Models.Msgs.UpdateTokenReqMsg result = new();
                        return result;
                    }
                }

                /// <summary>
                /// Response with ErrorCode at position 0 and a Token string at position 1.
                /// </summary>
                public sealed class UpdateTokenRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UpdateTokenRspMsg>
                {
                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.UpdateTokenRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        IFormatterResolver formatterResolver = options.Resolver;
                        writer.WriteArrayHeader(2);
                        writer.Write(value.ErrorCode);
                        // Token may be null and is then written as nil by the string formatter.
                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Token, options);
                    }

                    public global::Models.Msgs.UpdateTokenRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                    {
                        if (reader.TryReadNil())
                        {
                            throw new System.InvalidOperationException("typecode is null, struct not supported");
                        }

                        IFormatterResolver formatterResolver = options.Resolver;
                        int arrayHeader = reader.ReadArrayHeader();
                        int __ErrorCode__ = default;
                        // Stays null when the sender omits position 1 or sends nil. A header of 1
                        // yields an ErrorCode with no token.
                        string __Token__ = default;
                        for (int i = 0; i < arrayHeader; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    __ErrorCode__ = reader.ReadInt32();
                                    continue;
                                case 1:
                                    // The token string is read as-is; no checks on length or
                                    // content happen here.
                                    __Token__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                    continue;
                                default:
                                    reader.Skip();
                                    continue;
                            }
                        }

                        // Both values are copied into the response; a null Token is passed through
                        // unchanged.
                        global::Models.Msgs.UpdateTokenRspMsg result = new(){ ErrorCode = __ErrorCode__, Token = __Token__ };
                        return result;
                    }
                }
            }
        }
    }
}
