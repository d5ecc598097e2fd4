/*
 * Holds one user's state for a single props card (its define name, level and fragment count) as a
 * record that is written to the database, synced to clients and serialized with MessagePack keys 0
 * to 4. The computed properties look up the card's define through DefineManager by name on every
 * read, use PropsCardLevelManager's minimum level as the locked level, and are left out of both
 * JSON and MessagePack.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;
using PropertyChanged;

namespace Models
{
    [MessagePackObject]
    public class PropsCard : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(1)]
        public int UserId { get; set; }
        /// <summary>
        /// The database hash is only UserId, so every card belonging to the same user shares one
        /// hash.
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public int DbHashCode => UserId;

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(2)]
        public string DefineName { get; set; }
        [JsonIgnore, IgnoreMember]
        public PropsCardDefine Define => DefineManager.Instance.GetDefine<PropsCardDefine>(DefineName);

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(3)]
        public int Level { get; set; }
        [JsonIgnore, IgnoreMember]
        public PropsSkillDefine SkillDefine
        {
            get
            {
                var level = Level;
                if (level == PropsCardLevelManager.Instance.MinLevel)
                {
                    level += 1; //如果是默认的0级,那么显示1级卡牌的技能
                }
                // LevelItem below uses Level unchanged, so at the minimum level the skill and the
                // level item come from different levels.
                return Define.GetPropsSkillDefineByLevel(level);
            }
        }
        [JsonIgnore, IgnoreMember]
        public bool IsOwned => Level > PropsCardLevelManager.Instance.MinLevel; //是否已经解锁

        [SqlParameter, DbSyncMember, ClientSyncMember, Key(4)]
        public int FragmentCount { get; set; }
        [JsonIgnore, IgnoreMember]
        public PropsCardLevelItem LevelItem => Define.GetLevelItem(Level);
    }
}
