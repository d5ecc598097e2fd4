/*
 * Tracks one user's progress on a mission named by DefineName: its state, progress count, progress
 * time and finish count. The record is synced to the database and to clients as a MessagePack
 * object.
 */
using Common;
using MessagePack;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Models
{
    [MessagePackObject]
    public class MissionRecord : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
		public event PropertyChangedEventHandler PropertyChanged;

		[JsonIgnore]
		[IgnoreMember]
		public int DbHashCode => UserId;

		/// <summary>
		/// New records start with the current local time as ProgressTime.
		/// </summary>
		public MissionRecord()
        {
            ProgressTime = DateTime.Now;
        }

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [DbSyncMember]
        [ClientSyncMember]
        [SqlParameter]
        [Key(1)]
        public int UserId { get; set; }

        [DbSyncMember]
        [ClientSyncMember]
        [SqlParameter]
        [Key(2)]
        public string DefineName { get; set; }

        [DbSyncMember]
        [ClientSyncMember]
        [SqlParameter]
        [Key(3)]
        public MissionState State { get; set; }

        [DbSyncMember]
        [ClientSyncMember]
        [SqlParameter]
        [Key(4)]
        public int Progress { get; set; }

        /// <summary>
        /// ProgressTime is stored in the database but never sent to clients. That is why the
        /// MessagePack keys jump from Progress at 4 to FinishTimes at 5.
        /// </summary>
        [DbSyncMember]
        [IgnoreMember]
        [SqlParameter]
        [JsonIgnore]
        public DateTime ProgressTime { get; set; }

        [DbSyncMember]
        [ClientSyncMember]
        [SqlParameter]
        [Key(5)]
        public int FinishTimes { get; set; }

        /// <summary>
        /// Each access looks up the definition by DefineName through the DefineManager singleton.
        /// The result is never serialized.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public MissionDefine Define => Singleton<DefineManager>.Instance.GetDefine<MissionDefine>(DefineName);
    }
}
