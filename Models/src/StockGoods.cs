/*
 * Holds one user's stock of one goods definition (user, definition name, quantity, sellout time)
 * as an object that is synced to the database, to clients and over MessagePack. Every stored value
 * goes through a property setter that raises PropertyChanged only when the value actually changes.
 * Some setters also raise events for derived properties. SelloutTime is kept as a DateTime for the
 * database. Its setter mirrors it into SelloutTimestamp, which is the only form of it sent to
 * clients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Common;
using MessagePack;
using Newtonsoft.Json;


namespace Models
{
    /// <summary>
    /// 商品库存
    /// </summary>
    [MessagePackObject]
    // Its setters raise PropertyChanged themselves, so the weaver leaves it alone.
    [PropertyChanged.DoNotNotify]
    public class StockGoods : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Mirrors UserId, so the UserId setter also raises a change for this property.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;
        private long _sid;

        /// <summary>
        /// 唯一ID
        /// </summary>
        [ClientSyncMember(SyncMemberType.Simple)]
        [Key(0)]
        public long SyncId { get => _sid; set => Set(ref _sid, value); }

        private int _userId;

        [ClientSyncMember(SyncMemberType.Simple)]
        [DbSyncMember(SyncMemberType.Simple)]
        [SqlParameter(SqlParameterType.Simple)]
        [Key(1)]
        public int UserId { get => _userId; set => Set(ref _userId, value, new[] { nameof(DbHashCode), nameof(UserId) }); }

        private string _defineName;

        /// <summary>
        /// 物品定义名称
        /// </summary>
        [ClientSyncMember(SyncMemberType.Simple)]
        [DbSyncMember(SyncMemberType.Simple)]
        [SqlParameter(SqlParameterType.Simple)]
        [Key(2)]
        public string DefineName { get => _defineName; set => Set(ref _defineName, value, new[] { nameof(Define), nameof(DefineName) }); }

        /// <summary>
        /// Looked up from DefineName on every read rather than cached, so the DefineName setter
        /// raises a change for this property too.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public GoodsDefine Define => Singleton<DefineManager>.Instance.GetDefine<GoodsDefine>(DefineName);

        private int _quantity;

        /// <summary>
        /// 道具数量
        /// </summary>
        [ClientSyncMember(SyncMemberType.Simple)]
        [DbSyncMember(SyncMemberType.Simple)]
        [SqlParameter(SqlParameterType.Simple)]
        [Key(3)]
        public int Quantity
        {
            get => _quantity;
            set => Set(ref _quantity, value);
        }

        private DateTime _selloutTime;

        [JsonIgnore]
        [IgnoreMember]
        [DbSyncMember(SyncMemberType.Simple)]
        [SqlParameter(SqlParameterType.Simple)]
        public DateTime SelloutTime
        {
            get => _selloutTime;
            set
            {
                if (_selloutTime == value) return;
                _selloutTime = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelloutTime)));
                // The value is converted to UTC before conversion, and two events fire in order:
                // SelloutTime first, then SelloutTimestamp if its value changed.
                SelloutTimestamp = UnixTimestamp.FromDateTime(_selloutTime.ToUniversalTime());
            }
        }

        private long _selloutTimestamp;

        [ClientSyncMember(SyncMemberType.Simple)]
        [Key(4)]
        public long SelloutTimestamp { get => _selloutTimestamp; set => Set(ref _selloutTimestamp, value); }

        public StockGoods()
        {
            _selloutTime = DateTime.MinValue;
            // _selloutTimestamp is already 0, so this setter call returns early and raises no
            // event.
            SelloutTimestamp = 0L;
        }

        private void Set<T>(ref T field, T value, string[] names = null, [CallerMemberName] string propertyName = null)
        {
            // Equal values cause no assignment and no notification.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            // When a names list is given, only those names are raised, which is why callers
            // include their own property name in the list.
            if (names == null)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
                return;
            }
            foreach (var name in names)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(name));
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
