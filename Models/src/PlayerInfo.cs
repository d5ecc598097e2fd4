using BaseTypes;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// The public profile of a player, as shown to others (friends, rooms, matches, rankings).
    /// </summary>
    [MessagePackObject]
    public class PlayerInfo
    {
        [Key(0)]
        public int UserId { get; set; }

        [Key(1)]
        public string NickName { get; set; }

        [Key(2)]
        public string HeadIcon { get; set; }

        [Key(3)]
        public string HeadFrame { get; set; }

        [Key(4)]
        public Sex Sex { get; set; }

        [Key(5)]
        public int Age { get; set; }

        [Key(6)]
        public string Signature { get; set; }

        [Key(7)]
        public string City { get; set; }

        [Key(8)]
        public string Fashion { get; set; }

        [Key(9)]
        public int Score { get; set; }

        [Key(10)]
        public int DivisionExp { get; set; }

        [Key(11)]
        public int MaxScore { get; set; }

        [Key(12)]
        public int MaxDivisionExp { get; set; }

        [Key(13)]
        public int FunTimes { get; set; }

        [Key(14)]
        public int FunWinTimes { get; set; }

        [Key(15)]
        public int CompetitionTimes { get; set; }

        [Key(16)]
        public int CompetitionWinTimes { get; set; }

        [Key(17)]
        public bool IsOnline { get; set; }

        [Key(18)]
        public bool InRoom { get; set; }

        [Key(19)]
        public bool IsFighting { get; set; }

        [Key(20)]
        public float DaysAgoLogin { get; set; }

        [Key(21)]
        public ClientOperatingSystem OperatingSystem { get; set; }

        [Key(22)]
        public string LastPVELevelName { get; set; }

        [Key(23)]
        public int TotalPVEStar { get; set; }

        [Key(24)]
        public long FamilyId { get; set; }

        [Key(25)]
        public string FamilyName { get; set; }

        [Key(26)]
        public string LastPassedPVELevelName { get; set; }

        [Key(27)]
        public long VipExpiredTimestamp { get; set; }

        [Key(28)]
        public int VipGrowth { get; set; }

        [Key(29)]
        public int LikeCount { get; set; }

        /// <summary>
        /// VIP until VipExpiredTimestamp, compared with the server clock. 0 means never bought.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsValidVip => VipExpiredTimestamp > ServerTimestamp.Instance.Now;

        /// <summary>
        /// Percentage of fun-mode fights won, as a whole number without the percent sign, for
        /// example "55". "0" when no fight was played.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public string FunWinRate => GetWinRate(FunWinTimes, FunTimes);

        [JsonIgnore]
        [IgnoreMember]
        public string CompetitionWinRate => GetWinRate(CompetitionWinTimes, CompetitionTimes);

        /// <summary>
        /// Takes the profile fields of the local player. IsOnline, InRoom, IsFighting,
        /// DaysAgoLogin, OperatingSystem and the family name are not held by Player and are left
        /// as they are.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
            Age = player.Age;
            Signature = player.Signature;
            City = player.City;
            Fashion = player.Fashion;
            Score = player.Score;
            DivisionExp = player.DivisionExp;
            MaxScore = player.MaxScore;
            MaxDivisionExp = player.MaxDivisionExp;
            FunTimes = player.FunTimes;
            FunWinTimes = player.FunWinTimes;
            CompetitionTimes = player.CompetitionTimes;
            CompetitionWinTimes = player.CompetitionWinTimes;
            LastPVELevelName = player.LastPVELevelName;
            TotalPVEStar = player.TotalPVEStar;
            FamilyId = player.FamilyId;
            LastPassedPVELevelName = player.LastPassedPVELevelName;
            VipExpiredTimestamp = player.VipExpiredTimestamp;
            VipGrowth = player.VipGrowth;
            LikeCount = player.LikeCount;
        }

        /// <summary>
        /// Takes the family fields (id and name) of the player's family.
        /// </summary>
        public void CopyFrom(Family family)
        {
            FamilyId = family.FamilyId;
            FamilyName = family.Name;
        }

        private static string GetWinRate(int winTimes, int times)
        {
            if (times <= 0)
            {
                return "0";
            }
            return ((long)winTimes * 100 / times).ToString();
        }
    }
}
