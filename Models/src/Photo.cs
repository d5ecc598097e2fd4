/*
 * Holds one photo record of a user as a change-notifying object, serialized with MessagePack under
 * keys 0 to 6 and marked by attribute for database and client sync. Time is marked for database
 * sync but kept out of both serializers, and its setter derives Timestamp, which is the form that
 * is serialized and sent to the client. Every setter raises PropertyChanged only when the value
 * actually changes, through OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
	[MessagePackObject]
	// Its setters raise PropertyChanged themselves, so the weaver leaves it alone.
	[PropertyChanged.DoNotNotify]
	public class Photo : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
	{
		private long syncId;
		private int userId;
		private long id;
		private string imageName;
		private long timestamp;
		private int likeCount;
		private ImageState imageState;
		private DateTime _time;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// DbHashCode returns UserId, so all photos of one user share the same value.
		/// </summary>
		[JsonIgnore]
		[IgnoreMember]
		public int DbHashCode { get { return UserId; } }


		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(0)]
		public long SyncId
		{
			get
			{
				return this.syncId;
			}
			set
			{
				if (this.syncId != value)
				{
					this.syncId = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(SyncId)));
				}
			}
		}

		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(1)]
		public int UserId
		{
			get
			{
				return this.userId;
			}
			set
			{
				if (this.userId != value)
				{
					this.userId = value;
					// DbHashCode depends on UserId, so its event is raised first, before the
					// UserId event.
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(DbHashCode)));
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserId)));
				}
			}
		}

		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(2)]
		public long Id
		{
			get
			{
				return this.id;
			}
			set
			{
				if (this.id != value)
				{
					this.id = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
				}
			}
		}

		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(3)]
		public string ImageName
		{
			get
			{
				return this.imageName;
			}
			set
			{
				// Ordinal comparison treats two nulls as equal, so assigning null over null raises
				// no event.
				if (!string.Equals(this.imageName, value, StringComparison.Ordinal))
				{
					this.imageName = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ImageName)));
				}
			}
		}

		/// <summary>
		/// Time is excluded from JSON and MessagePack output and has no MessagePack key, so clients
		/// receive it only through Timestamp.
		/// </summary>
		[JsonIgnore]
		[IgnoreMember]
		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		public DateTime Time
		{
			get
			{
				return this._time;
			}
			set
			{
				if (this._time != value)
				{
					this._time = value;
					// The Time event fires before Timestamp is updated, so a handler reading
					// Timestamp at that moment still sees the old value. Timestamp then raises its
					// own event only if the converted value differs. Setting Timestamp directly
					// never updates Time.
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Time)));
					this.Timestamp = UnixTimestamp.FromDateTime(_time.ToUniversalTime());
				}
			}
		}

		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(4)]
		public long Timestamp
		{
			get
			{
				return this.timestamp;
			}
			set
			{
				if (this.timestamp != value)
				{
					this.timestamp = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Timestamp)));
				}
			}
		}

		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(5)]
		public int LikeCount
		{
			get
			{
				return this.likeCount;
			}
			set
			{
				if (this.likeCount != value)
				{
					this.likeCount = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(LikeCount)));
				}
			}
		}

		/// <summary>
		/// ImageState carries SqlParameter but no DbSyncMember, unlike the other database-marked
		/// members.
		/// </summary>
		[SqlParameter(SqlParameterType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(6)]
		public ImageState ImageState
		{
			get
			{
				return this.imageState;
			}
			set
			{
				if (this.imageState != value)
				{
					this.imageState = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ImageState)));
				}
			}
		}

		public Photo()
		{
			// Assigning the field skips the Time setter, so no event fires and Timestamp is not
			// derived from MinValue.
			_time = DateTime.MinValue;
			// The timestamp field already defaults to 0, so this setter call changes nothing and
			// raises no event.
			Timestamp = 0;
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			// The local copy keeps a handler removed on another thread after the null check from
			// causing a NullReferenceException.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, eventArgs);
			}
		}
	}
}
