/*
 * Models a player's box whose unlock runs on a timer and can be paid off early. Unlock moves a
 * Locked box to Unlocking and stores the finish moment as UnlockTime, which is mirrored into
 * UnlockTimestamp. RemainingUnlockTime measures that timestamp against the server clock, and the
 * State getter turns Unlocking into Unlocked once it reaches zero. UnlockedOpenPrice converts the
 * full or remaining duration into a count of configured units. Durations come from the BoxDefine
 * looked up by DefineName, so that definition must resolve for these members to work.
 */
using System;
using System.ComponentModel;
using MessagePack;
using PropertyChanged;
using Common;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// 宝箱模型
    /// </summary>
    [MessagePackObject]
    public class Box : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region hashcode与各属性

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public long Id { get; set; }

        /// <summary>
        /// 宝箱类型
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string DefineName { get; set; }

        /// <summary>
        /// 宝箱状态
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public BoxState State
        {
            get
            {
                // Reading State can change it: an expired Unlocking box switches to Unlocked on
                // the first read after expiry, and every read evaluates Define.
                if (_state == BoxState.Unlocking && RemainingUnlockTime == 0)
                {
                    State = BoxState.Unlocked;
                }
                return _state;
            }
            set
            {
                if (_state != value)
                {
                    _state = value;
                }
            }
        }
        private BoxState _state;

        /// <summary>
        /// 宝箱解锁时间
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        [SqlParameter]
        [DbSyncMember]
        public DateTime UnlockTime
        {
            get => _unlockTime;
            set
            {
                if (_unlockTime != value)
                {
                    _unlockTime = value;
                    UnlockTimestamp = UnixTimestamp.FromDateTime(_unlockTime.ToUniversalTime());
                }
            }
        }
        private DateTime _unlockTime;

        [ClientSyncMember]
        [Key(5)]
        public long UnlockTimestamp { get; set; }

        #endregion

        [JsonIgnore]
        [IgnoreMember]
        public long RemainingUnlockTime
        {
            get
            {
                var define = Define;
                // Clamped to the range 0 to UnlockDuration. For example, UnlockTimestamp 1000,
                // server now 400 and duration 300 give 600, which is capped to 300; a timestamp in
                // the past gives 0.
                long time = UnlockTimestamp - ServerTimestamp.Instance.Now;
                if (time < 0)
                {
                    time = 0;
                }
                else if (time > define.UnlockDuration)
                {
                    time = define.UnlockDuration;
                }
                return time;
            }
        }

        /// <summary>
        /// 解锁需要的钻石
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int UnlockedOpenPrice
        {
            get
            {
                var misec = Singleton<ConfigManager>.Instance.Get<Misc>("Misc.json");
                long second = 0;
                switch (State)
                {
                    case BoxState.Locked:
                        second = Define.UnlockDuration / misec.UnlockedOpenUnitDuration;
                        break;

                    case BoxState.Unlocking://解锁中

                        second = RemainingUnlockTime / misec.UnlockedOpenUnitDuration;
                        break;
                }

                // Rounds up, so a partial unit costs a whole one. With unit 600, a Locked box with
                // duration 3600 costs 6, and 1000 remaining costs 1 plus 1 for the 400 left over,
                // so 2. UnlockedOpenUnitDuration must be nonzero.
                if ((State == BoxState.Locked ? Define.UnlockDuration : RemainingUnlockTime) % misec.UnlockedOpenUnitDuration > 0)
                {
                    second++;
                }

                return (int)second;
            }
        }
        [JsonIgnore]
        [IgnoreMember]
        public BoxDefine Define => Singleton<DefineManager>.Instance.GetDefine<BoxDefine>(DefineName);

        /// <summary>
        /// 初始化
        /// </summary>
        public Box()
        {
            // The field already holds DateTime.MinValue, so the setter skips its update and
            // UnlockTimestamp is zeroed explicitly.
            UnlockTime = DateTime.MinValue;
            UnlockTimestamp = 0;
        }

        /// <summary>
        /// 解锁
        /// </summary>
        public void Unlock()
        {
            // Only a Locked box starts unlocking; later calls do nothing.
            if (State == BoxState.Locked)
            {
                // Set before State, so that Unlocking never pairs with the old zero timestamp,
                // which the State getter would read as already Unlocked.
                UnlockTime = DateTime.Now.AddSeconds(Define.UnlockDuration);
                State = BoxState.Unlocking;
            }
        }
    }
}
