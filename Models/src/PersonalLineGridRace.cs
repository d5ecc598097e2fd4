/*
 * Holds one user's duration entry for a named definition as a change-notifying record, serialized
 * with MessagePack and marked by attribute for database and client sync. Each setter compares
 * before storing and raises PropertyChanged only on a real change, through the shared
 * OnPropertyChanged.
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
	public class PersonalLineGridRace : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
	{
		private long syncId;
		private int userId;
		private string defineName;
		private int duration;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// DbHashCode mirrors UserId, so all records of one user share a value, and it is kept out
		/// of JSON and MessagePack output.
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
					// DbHashCode is derived from UserId, so listeners are told it changed too,
					// before the UserId event itself.
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(DbHashCode)));
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserId)));
				}
			}
		}

		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[ClientSyncMember(SyncMemberType.Simple, 0)]
		[Key(2)]
		public string DefineName
		{
			get
			{
				return this.defineName;
			}
			set
			{
				// Ordinal comparison treats two nulls as equal, so assigning null over null raises
				// no event.
				if (!string.Equals(this.defineName, value, StringComparison.Ordinal))
				{
					this.defineName = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(DefineName)));
				}
			}
		}

		/// <summary>
		/// Unlike the other keyed members, Duration carries no ClientSyncMember attribute, so it is
		/// marked for database sync only.
		/// </summary>
		[SqlParameter(SqlParameterType.Simple, 0)]
		[DbSyncMember(SyncMemberType.Simple, 0)]
		[Key(3)]
		public int Duration
		{
			get
			{
				return this.duration;
			}
			set
			{
				if (this.duration != value)
				{
					this.duration = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Duration)));
				}
			}
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			// Copying the delegate to a local first means a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, eventArgs);
			}
		}
	}
}
