/*
 * Tracks a timed effect on a user. Setting ExpiredTime also fills ExpiredTimestamp, which alone is
 * serialized, and the expiry checks compare that timestamp with the server clock.
 */
using PropertyChanged;
using System.Linq;
using Common;
using Newtonsoft.Json;
using MessagePack;
using System;

namespace Models
{
    [MessagePackObject]
    [AddINotifyPropertyChangedInterface]
    public class Buff : IDbSyncObject, IClientSyncObject
    {
        // The weaver raises it from every property setter.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [Key(0)]
        [ClientSyncMember]
        public long SyncId { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode { get => UserId; }

        [Key(1)]
        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        public int UserId { get; set; }

        [Key(2)]
        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        public string DefineName { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        [DbSyncMember]
        [SqlParameter]
        public DateTime ExpiredTime
        {
            get { return _expiredTime; }
            // Only a changed value rewrites ExpiredTimestamp, converted to UTC first, so an
            // Unspecified kind counts as local time. Setting ExpiredTimestamp directly, or
            // deserializing, leaves ExpiredTime at DateTime.MinValue.
            set
            {
                if (_expiredTime != value)
                {
                    _expiredTime = value;
                    ExpiredTimestamp = UnixTimestamp.FromDateTime(_expiredTime.ToUniversalTime());
                }
            }
        }
        DateTime _expiredTime = DateTime.MinValue;

        [ClientSyncMember]
        [Key(5)]
        public long ExpiredTimestamp { get; set; } = 0;

        /// <summary>
        /// Looked up from DefineManager by DefineName on every access, not cached.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public BuffDefine Define => Singleton<DefineManager>.Instance.GetDefine<BuffDefine>(DefineName);

        /// <summary>
        /// The comparison is strict: when Now equals ExpiredTimestamp the buff is not yet expired.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsExpired => ServerTimestamp.Instance.Now > ExpiredTimestamp;

        [JsonIgnore]
        [IgnoreMember]
        public long RemainingTime
        {
            // Clamped at zero: with ExpiredTimestamp 1000 and Now 1200 it returns 0, not -200.
            get
            {
                return Math.Max(0, ExpiredTimestamp - ServerTimestamp.Instance.Now);
            }
        }
    }
}
