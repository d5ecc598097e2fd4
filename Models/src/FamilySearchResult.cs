using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// One family found by a family search.
    /// </summary>
    [MessagePackObject]
    public class FamilySearchResult
    {
        [Key(0)]
        public long FamilyId { get; set; }

        [Key(1)]
        public string Name { get; set; }

        [Key(2)]
        public int OwnerId { get; set; }

        [Key(3)]
        public string OwnerNickName { get; set; }

        [Key(4)]
        public int Vitality { get; set; }

        [Key(5)]
        public int MemberCount { get; set; }

        [Key(6)]
        public long VipExpiredTimestamp { get; set; }

        /// <summary>
        /// Whether the family is VIP now, compared with the server clock.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsValidVip => VipExpiredTimestamp > ServerTimestamp.Instance.Now;

        /// <summary>
        /// How many members a family can hold.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int MaxMemberCount => GameConsts.MaxFamilyMemberCount;
    }
}
