/*
 * Serializes a PlayerInfo as a thirty-element MessagePack array and rebuilds it from the same
 * positions. Serialize writes each field in one fixed order. Strings and the Sex and
 * ClientOperatingSystem enums go through formatters from the options' resolver; numbers, booleans
 * and the float are written directly. Deserialize starts every field at its default, fills the
 * ones present by index, and builds the object in one initializer at the end. A new field appended
 * at index 30 in both methods, with the header count raised, leaves older shorter arrays readable,
 * since the missing index just keeps its default.
 */
using System;
using BaseTypes;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PlayerInfoFormatter : IMessagePackFormatter<PlayerInfo>
    {
        public void Serialize(ref MessagePackWriter writer, PlayerInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // 30 matches the Write calls that follow, indexes 0 to 29. A different count would
            // misalign every value after this record.
            writer.WriteArrayHeader(30);
            writer.Write(value.UserId);
            // Indexes 1 to 3 are strings written by the resolver's string formatter, which
            // GetFormatterWithVerify fetches again for each field.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // At index 4, Sex is encoded by the resolver's formatter, as is the operating system
            // at index 21.
            formatterResolver.GetFormatterWithVerify<Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Age);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Signature, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.City, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            writer.Write(value.Score);
            // Indexes 9 to 16 are eight int counters in this order. Swapping two of them would
            // swap their values on read with no error, since both are ints.
            writer.Write(value.DivisionExp);
            writer.Write(value.MaxScore);
            writer.Write(value.MaxDivisionExp);
            writer.Write(value.FunTimes);
            writer.Write(value.FunWinTimes);
            writer.Write(value.CompetitionTimes);
            writer.Write(value.CompetitionWinTimes);
            // Indexes 17 to 19 are booleans and are read back with ReadBoolean, which expects a
            // MessagePack true or false.
            writer.Write(value.IsOnline);
            writer.Write(value.InRoom);
            writer.Write(value.IsFighting);
            // DaysAgoLogin is a float. It is written as a 32-bit MessagePack float and read with
            // ReadSingle at index 20.
            writer.Write(value.DaysAgoLogin);
            formatterResolver.GetFormatterWithVerify<ClientOperatingSystem>().Serialize(ref writer, value.OperatingSystem, options);
            // Index 22 is LastPVELevelName and index 26 is LastPassedPVELevelName. They are
            // distinct slots, and mixing them up would not fail, because both are strings.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LastPVELevelName, options);
            writer.Write(value.TotalPVEStar);
            // Apart from VipExpiredTimestamp, FamilyId is the only long here. Both are read with
            // ReadInt64.
            writer.Write(value.FamilyId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FamilyName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LastPassedPVELevelName, options);
            writer.Write(value.VipExpiredTimestamp);
            writer.Write(value.VipGrowth);
            writer.Write(value.LikeCount);
        }

        public PlayerInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array decodes to null without reading anything further.
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            // Each local starts at the value its property gets when the index is absent from the
            // array: null for strings, zero for numbers, false for flags, and the zero value of
            // each enum.
            int userId = 0;
            string nickName = null;
            string headIcon = null;
            string headFrame = null;
            Sex sex = (Sex)0;
            int age = 0;
            string signature = null;
            string city = null;
            string fashion = null;
            int score = 0;
            int divisionExp = 0;
            int maxScore = 0;
            int maxDivisionExp = 0;
            int funTimes = 0;
            int funWinTimes = 0;
            int competitionTimes = 0;
            int competitionWinTimes = 0;
            bool isOnline = false;
            bool inRoom = false;
            bool isFighting = false;
            float daysAgoLogin = 0f;
            ClientOperatingSystem operatingSystem = (ClientOperatingSystem)0;
            string lastPVELevelName = null;
            int totalPVEStar = 0;
            long familyId = 0L;
            string familyName = null;
            string lastPassedPVELevelName = null;
            long vipExpiredTimestamp = 0L;
            int vipGrowth = 0;
            int likeCount = 0;
            // Elements are taken by index. A 27-element array fills indexes 0 to 26 and leaves
            // VipExpiredTimestamp, VipGrowth and LikeCount at 0. Elements past index 29 are
            // skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: userId = reader.ReadInt32(); break;
                    case 1: nickName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 2: headIcon = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 3: headFrame = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 4: sex = formatterResolver.GetFormatterWithVerify<Sex>().Deserialize(ref reader, options); break;
                    case 5: age = reader.ReadInt32(); break;
                    case 6: signature = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 7: city = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 8: fashion = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 9: score = reader.ReadInt32(); break;
                    case 10: divisionExp = reader.ReadInt32(); break;
                    case 11: maxScore = reader.ReadInt32(); break;
                    case 12: maxDivisionExp = reader.ReadInt32(); break;
                    case 13: funTimes = reader.ReadInt32(); break;
                    case 14: funWinTimes = reader.ReadInt32(); break;
                    case 15: competitionTimes = reader.ReadInt32(); break;
                    case 16: competitionWinTimes = reader.ReadInt32(); break;
                    case 17: isOnline = reader.ReadBoolean(); break;
                    case 18: inRoom = reader.ReadBoolean(); break;
                    case 19: isFighting = reader.ReadBoolean(); break;
                    case 20: daysAgoLogin = reader.ReadSingle(); break;
                    case 21: operatingSystem = formatterResolver.GetFormatterWithVerify<ClientOperatingSystem>().Deserialize(ref reader, options); break;
                    case 22: lastPVELevelName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 23: totalPVEStar = reader.ReadInt32(); break;
                    case 24: familyId = reader.ReadInt64(); break;
                    case 25: familyName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 26: lastPassedPVELevelName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 27: vipExpiredTimestamp = reader.ReadInt64(); break;
                    case 28: vipGrowth = reader.ReadInt32(); break;
                    case 29: likeCount = reader.ReadInt32(); break;
                    // Skip consumes one whole element, including any nested array or map, so the
                    // next iteration starts at the following element.
                    default: reader.Skip(); break;
                }
            }
            // The object is built only after the loop, so a read that throws partway leaves no
            // partly filled PlayerInfo behind.
            return new PlayerInfo { UserId = userId, NickName = nickName, HeadIcon = headIcon, HeadFrame = headFrame, Sex = sex, Age = age, Signature = signature, City = city, Fashion = fashion, Score = score, DivisionExp = divisionExp, MaxScore = maxScore, MaxDivisionExp = maxDivisionExp, FunTimes = funTimes, FunWinTimes = funWinTimes, CompetitionTimes = competitionTimes, CompetitionWinTimes = competitionWinTimes, IsOnline = isOnline, InRoom = inRoom, IsFighting = isFighting, DaysAgoLogin = daysAgoLogin, OperatingSystem = operatingSystem, LastPVELevelName = lastPVELevelName, TotalPVEStar = totalPVEStar, FamilyId = familyId, FamilyName = familyName, LastPassedPVELevelName = lastPassedPVELevelName, VipExpiredTimestamp = vipExpiredTimestamp, VipGrowth = vipGrowth, LikeCount = likeCount };
        }
    }
}
