/*
 * Holds a per-user message board counter paired with a target ID. It is marked for database sync
 * and client sync, and serialized with MessagePack under fixed integer keys.
 */
using Common;
using MessagePack;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Models
{
    [MessagePackObject]
	public class MessageBoardLimit : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// DbHashCode returns UserId, so every record of one user yields the same value. It is
		/// excluded from both JSON and MessagePack output.
		/// </summary>
		[JsonIgnore]
		[IgnoreMember]
		public int DbHashCode => UserId;

		/// <summary>
		/// SyncId goes to clients but carries no database attribute.
		/// </summary>
		[ClientSyncMember]
		[Key(0)]
		public long SyncId { get; set; }

		[DbSyncMember, SqlParameter]
		[ClientSyncMember]
		[Key(1)]
		public int UserId { get; set; }

		[DbSyncMember, SqlParameter]
		[ClientSyncMember]
		[Key(2)]
		public int TargetId { get; set; }

		[DbSyncMember, SqlParameter]
		[ClientSyncMember]
		[Key(3)]
		public int SentTimes { get; set; }

		[DbSyncMember, SqlParameter]
		[ClientSyncMember]
		[Key(4)]
		public int LikeCount { get; set; }
	}
}
