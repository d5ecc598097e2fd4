using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using MessagePack;
using Newtonsoft.Json;
using Common;

namespace Models
{
    [MessagePackObject]
    // Its setters raise PropertyChanged themselves, so the weaver leaves it alone.
    [PropertyChanged.DoNotNotify]
    public class Mail : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        private long _syncId;
        private int _userId;
        private int _mailId;
        private string _title;
        private string _content;
        private string _award;
        private MailState _state;
        private long _receiveTimestamp;
        private long _expiredTimestamp;
        private DateTime _receiveTime;
        private DateTime _expiredTime;

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [MessagePack.Key(0)]
        [ClientSyncMember]
        public long SyncId
        {
            get => _syncId;
            set
            {
                if (_syncId != value)
                {
                    _syncId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(SyncId)));
                }
            }
        }

        [MessagePack.Key(1)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public int UserId
        {
            get => _userId;
            set
            {
                if (_userId != value)
                {
                    _userId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(DbHashCode)));
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserId)));
                }
            }
        }

        [MessagePack.Key(2)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public int MailId
        {
            get => _mailId;
            set
            {
                if (_mailId != value)
                {
                    _mailId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(MailId)));
                }
            }
        }

        [MessagePack.Key(3)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public string Title
        {
            get => _title;
            set
            {
                if (!string.Equals(_title, value, StringComparison.Ordinal))
                {
                    _title = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
                }
            }
        }

        [MessagePack.Key(4)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public string Content
        {
            get => _content;
            set
            {
                if (!string.Equals(_content, value, StringComparison.Ordinal))
                {
                    _content = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Content)));
                }
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [IgnoreMember]
        public DateTime ReceiveTime
        {
            get => _receiveTime;
            set
            {
                if (_receiveTime != value)
                {
                    _receiveTime = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(ReceiveTime)));
                    ReceiveTimestamp = UnixTimestamp.FromDateTime(_receiveTime.ToUniversalTime());
                }
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [IgnoreMember]
        public DateTime ExpiredTime
        {
            get => _expiredTime;
            set
            {
                if (_expiredTime != value)
                {
                    _expiredTime = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpiredTime)));
                    ExpiredTimestamp = UnixTimestamp.FromDateTime(_expiredTime.ToUniversalTime());
                }
            }
        }

        [MessagePack.Key(5)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public string Award
        {
            get => _award;
            set
            {
                if (!string.Equals(_award, value, StringComparison.Ordinal))
                {
                    _award = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Award)));
                }
            }
        }

        [MessagePack.Key(6)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public MailState State
        {
            get => _state;
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(State)));
                }
            }
        }

        [MessagePack.Key(7)]
        [ClientSyncMember]
        public long ReceiveTimestamp
        {
            get => _receiveTimestamp;
            set
            {
                if (_receiveTimestamp != value)
                {
                    _receiveTimestamp = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(ReceiveTimestamp)));
                }
            }
        }

        [MessagePack.Key(8)]
        [ClientSyncMember]
        public long ExpiredTimestamp
        {
            get => _expiredTimestamp;
            set
            {
                if (_expiredTimestamp != value)
                {
                    _expiredTimestamp = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpiredTimestamp)));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        public Mail()
        {
            _receiveTime = DateTime.MinValue;
            _expiredTime = DateTime.MinValue;
        }

        [GeneratedCode("PropertyChanged.Fody", "3.2.2.0")]
        [DebuggerNonUserCode]
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            handler?.Invoke(this, eventArgs);
        }
    }
}
