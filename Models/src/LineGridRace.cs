using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    [DbSyncObject(Table = "linegridrace", Keys = "DefineName", Where = "DefineName = @DefineName")]
    // Its setters raise PropertyChanged themselves, so the weaver leaves it alone.
    [PropertyChanged.DoNotNotify]
    public class LineGridRace : IDbSyncObject, INotifyPropertyChanged
    {
        private string _defineName;
        private int _userId;
        private string _nickName;
        private string _headIcon;
        private string _headFrame;
        private Sex _sex;
        private string _fashion;
        private int _duration;

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => GetHashCode();

        [MessagePack.Key(0)]
        [SqlParameter]
        public string DefineName
        {
            get => _defineName;
            set
            {
                if (!string.Equals(_defineName, value, StringComparison.Ordinal))
                {
                    _defineName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Define)));
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(DefineName)));
                }
            }
        }

        [MessagePack.Key(1)]
        [SqlParameter]
        [DbSyncMember]
        public int UserId
        {
            get => _userId;
            set
            {
                if (_userId != value)
                {
                    _userId = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserId)));
                }
            }
        }

        [MessagePack.Key(2)]
        [SqlParameter]
        public string NickName
        {
            get => _nickName;
            set
            {
                if (!string.Equals(_nickName, value, StringComparison.Ordinal))
                {
                    _nickName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(NickName)));
                }
            }
        }

        [MessagePack.Key(3)]
        [SqlParameter]
        public string HeadIcon
        {
            get => _headIcon;
            set
            {
                if (!string.Equals(_headIcon, value, StringComparison.Ordinal))
                {
                    _headIcon = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeadIcon)));
                }
            }
        }

        [MessagePack.Key(4)]
        [SqlParameter]
        public string HeadFrame
        {
            get => _headFrame;
            set
            {
                if (!string.Equals(_headFrame, value, StringComparison.Ordinal))
                {
                    _headFrame = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeadFrame)));
                }
            }
        }

        [MessagePack.Key(5)]
        [SqlParameter]
        public Sex Sex
        {
            get => _sex;
            set
            {
                if (_sex != value)
                {
                    _sex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Sex)));
                }
            }
        }

        [MessagePack.Key(6)]
        [SqlParameter]
        public string Fashion
        {
            get => _fashion;
            set
            {
                if (!string.Equals(_fashion, value, StringComparison.Ordinal))
                {
                    _fashion = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Fashion)));
                }
            }
        }

        [MessagePack.Key(7)]
        [SqlParameter]
        [DbSyncMember]
        public int Duration
        {
            get => _duration;
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Duration)));
                }
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public LineGridFileDefine Define => Singleton<DefineManager>.Instance.GetDefine<LineGridFileDefine>(DefineName);

        public event PropertyChangedEventHandler PropertyChanged;

        public void CopyFrom(Player player)
        {
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
            Fashion = player.Fashion;
        }

        public void CopyFrom(PlayerInfo playerInfo)
        {
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
            Fashion = playerInfo.Fashion;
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
