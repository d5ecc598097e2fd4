/*
 * Extends the PVP fight context with last-stand mode state. This covers hunt and out flags, attack
 * mode, lists of attack target and defeated union ids, an ATK addition and three target union ids,
 * the last four synced to clients.
 */
using System.Collections.Generic;
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class LastStandModeFightContext : PVPFightContext
    {
        /// <summary>
        /// Keys here count up from 15, so changing BaseKey renumbers every member below and changes
        /// the serialized layout.
        /// </summary>
        const int BaseKey = 15;

        [Key(BaseKey)]
        public bool HuntEnabled { get; set; }
        [Key(BaseKey + 1)]
        public bool Out { get; set; }
        [Key(BaseKey + 2)]
        public LastStandAttackMode AttackMode { get; set; }
        [Key(BaseKey + 3)]
        public List<int> AttackTargetsUnion { get; set; }
        [Key(BaseKey + 4)]
        public List<int> DefeatedUnionsId { get; set; }

        [ClientSyncMember]
        [Key(BaseKey + 5)]
        public float ATKAddition { get; set; }
        [ClientSyncMember]
        [Key(BaseKey + 6)]
        public int RandomTargetUnion { get; set; } = -1;        
        [ClientSyncMember]
        [Key(BaseKey + 7)]
        public int HuntTargetUnion { get; set; } = -1;
        [ClientSyncMember]
        [Key(BaseKey + 8)]
        public int BullyTargetUnion { get; set; } = -1;
    }
}
