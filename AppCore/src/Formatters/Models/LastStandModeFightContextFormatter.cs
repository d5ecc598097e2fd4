/*
 * Converts LastStandModeFightContext to and from a 24-element MessagePack array in which position
 * alone identifies each member. Indices 0 to 14 hold members reached through PVPFightContext, and
 * indices 15 to 23 hold the members read directly on LastStandModeFightContext. Primitive members
 * are written directly by the writer, while the dictionary, the strings, the enums and the integer
 * lists go through formatters looked up from options.Resolver. A null object is stored as nil and
 * read back as null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LastStandModeFightContextFormatter : IMessagePackFormatter<global::Models.LastStandModeFightContext>
    {
        /// <summary>
        /// The write order must stay in step with the case numbers in Deserialize. Inserting a
        /// member in the middle shifts every later index and misreads data written earlier, so new
        /// members belong at the end with a larger header count.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, global::Models.LastStandModeFightContext value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of writes that follow, here 15 members
            // through PVPFightContext plus 9 of this type's own. A mismatch corrupts the stream
            // for whatever is written after this object.
            writer.WriteArrayHeader(24);
            // Each of these fifteen members is read through a cast to PVPFightContext, and
            // together they occupy indices 0 to 14.
            writer.Write(((global::Models.PVPFightContext)value).SyncId);
            writer.Write(((global::Models.PVPFightContext)value).UserId);
            writer.Write(((global::Models.PVPFightContext)value).Union);
            writer.Write(((global::Models.PVPFightContext)value).MaxComboCount);
            writer.Write(((global::Models.PVPFightContext)value).ComboCount);
            // GetFormatterWithVerify throws if the resolver has no formatter for
            // LongKeySyncDictionary of PropsSkillStatus, so that type must be resolvable before
            // serializing.
            formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>>().Serialize(ref writer, ((global::Models.PVPFightContext)value).PropsSkillsStatus, options);
            writer.Write(((global::Models.PVPFightContext)value).SilenceDurationMs);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, ((global::Models.PVPFightContext)value).Nickname, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, ((global::Models.PVPFightContext)value).HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, ((global::Models.PVPFightContext)value).Sex, options);
            writer.Write(((global::Models.PVPFightContext)value).Score);
            writer.Write(((global::Models.PVPFightContext)value).DivisionExp);
            writer.Write(((global::Models.PVPFightContext)value).CompletedBattle);
            writer.Write(((global::Models.PVPFightContext)value).BattleEnded);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, ((global::Models.PVPFightContext)value).HeadFrame, options);
            // Members read directly on LastStandModeFightContext start here at index 15.
            writer.Write(value.HuntEnabled);
            writer.Write(value.Out);
            formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Serialize(ref writer, value.AttackMode, options);
            // Both integer lists go through the resolver's List<int> formatter. A null list is
            // written as nil and reads back as null, not as an empty list.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref writer, value.AttackTargetsUnion, options);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Serialize(ref writer, value.DefeatedUnionsId, options);
            // ATKAddition is a float, so it is written as a 32-bit float and read back with
            // ReadSingle, keeping the same precision on both sides.
            writer.Write(value.ATKAddition);
            writer.Write(value.RandomTargetUnion);
            writer.Write(value.HuntTargetUnion);
            writer.Write(value.BullyTargetUnion);
        }

        /// <summary>
        /// Nil gives null. Otherwise each local starts at its type default, and each array element
        /// fills the local whose case number matches its index.
        /// </summary>
        public global::Models.LastStandModeFightContext Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The loop length comes from the incoming data, not from 24. A shorter array leaves
            // the trailing members at their defaults, and a longer one has its extra elements
            // skipped. For example, a 16-element array fills SyncId through HuntEnabled and leaves
            // Out false and both lists null.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __MaxComboCount__ = default(int);
            var __ComboCount__ = default(int);
            var __PropsSkillsStatus__ = default(global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>);
            var __SilenceDurationMs__ = default(double);
            var __Nickname__ = default(string);
            var __HeadIcon__ = default(string);
            var __Sex__ = default(global::Models.Sex);
            var __Score__ = default(int);
            var __DivisionExp__ = default(int);
            var __CompletedBattle__ = default(bool);
            var __BattleEnded__ = default(bool);
            var __HeadFrame__ = default(string);
            var __HuntEnabled__ = default(bool);
            var __Out__ = default(bool);
            var __AttackMode__ = default(global::Models.LastStandAttackMode);
            var __AttackTargetsUnion__ = default(global::System.Collections.Generic.List<int>);
            var __DefeatedUnionsId__ = default(global::System.Collections.Generic.List<int>);
            var __ATKAddition__ = default(float);
            var __RandomTargetUnion__ = default(int);
            var __HuntTargetUnion__ = default(int);
            var __BullyTargetUnion__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        // ReadInt32 accepts any MessagePack integer encoding but throws if the
                        // stored value is outside the int range.
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 3:
                        __MaxComboCount__ = reader.ReadInt32();
                        break;
                    case 4:
                        __ComboCount__ = reader.ReadInt32();
                        break;
                    case 5:
                        // The dictionary formatter consumes the whole encoded map before the loop
                        // moves on to index 6.
                        __PropsSkillsStatus__ = formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __SilenceDurationMs__ = reader.ReadDouble();
                        break;
                    case 7:
                        __Nickname__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 9:
                        // Sex here and AttackMode at index 17 are decoded by the resolver's enum
                        // formatters, so their encoding must match what Serialize wrote with the
                        // same resolver.
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    case 10:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 11:
                        __DivisionExp__ = reader.ReadInt32();
                        break;
                    case 12:
                        __CompletedBattle__ = reader.ReadBoolean();
                        break;
                    case 13:
                        __BattleEnded__ = reader.ReadBoolean();
                        break;
                    case 14:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 15:
                        __HuntEnabled__ = reader.ReadBoolean();
                        break;
                    case 16:
                        __Out__ = reader.ReadBoolean();
                        break;
                    case 17:
                        __AttackMode__ = formatterResolver.GetFormatterWithVerify<global::Models.LastStandAttackMode>().Deserialize(ref reader, options);
                        break;
                    case 18:
                        __AttackTargetsUnion__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                        break;
                    case 19:
                        __DefeatedUnionsId__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<int>>().Deserialize(ref reader, options);
                        break;
                    case 20:
                        __ATKAddition__ = reader.ReadSingle();
                        break;
                    case 21:
                        __RandomTargetUnion__ = reader.ReadInt32();
                        break;
                    case 22:
                        __HuntTargetUnion__ = reader.ReadInt32();
                        break;
                    case 23:
                        __BullyTargetUnion__ = reader.ReadInt32();
                        break;
                    // Unknown indices are passed to reader.Skip, which consumes a whole value,
                    // nested ones included. This lets data that has extra members appended still
                    // be read.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built with the parameterless constructor and filled through setters
            // only after the whole array has been read. A read that throws midway therefore never
            // yields a partly filled object.
            var ____result = new global::Models.LastStandModeFightContext();
            ____result.HuntEnabled = __HuntEnabled__;
            ____result.Out = __Out__;
            ____result.AttackMode = __AttackMode__;
            ____result.AttackTargetsUnion = __AttackTargetsUnion__;
            ____result.DefeatedUnionsId = __DefeatedUnionsId__;
            ____result.ATKAddition = __ATKAddition__;
            ____result.RandomTargetUnion = __RandomTargetUnion__;
            ____result.HuntTargetUnion = __HuntTargetUnion__;
            ____result.BullyTargetUnion = __BullyTargetUnion__;
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.MaxComboCount = __MaxComboCount__;
            ____result.ComboCount = __ComboCount__;
            ____result.PropsSkillsStatus = __PropsSkillsStatus__;
            ____result.SilenceDurationMs = __SilenceDurationMs__;
            ____result.Nickname = __Nickname__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.Sex = __Sex__;
            ____result.Score = __Score__;
            ____result.DivisionExp = __DivisionExp__;
            ____result.CompletedBattle = __CompletedBattle__;
            ____result.BattleEnded = __BattleEnded__;
            ____result.HeadFrame = __HeadFrame__;
            return ____result;
        }
    }

}
