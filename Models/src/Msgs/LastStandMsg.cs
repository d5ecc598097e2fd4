/*
 * Notifications for the last-stand fight mode: one player's attack mode, attack targets and final
 * launch, a player being out, a spawner interval change, and the settlement result. Each struct is
 * tagged with a MessageNumber value through NetMessage and serialized by MessagePack using integer
 * keys.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 通知最后一站攻击模式发生变化
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLastStandAttackModeChanged)]
    [MessagePackObject()]
    public struct NotifyLastStandAttackModeChangedMsg
    {
        [Key(0)]
        public int UserId;

        /// <summary>
        /// LastStandAttackMode is written as its underlying integer, so renumbering that enum
        /// changes what receivers read.
        /// </summary>
        [Key(1)]
        public LastStandAttackMode AttackMode;
    }

    /// <summary>
    /// 通知最后一站攻击目标发生变化
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLastStandAttackTargetsChanged)]
    [MessagePackObject()]
    public struct NotifyLastStandAttackTargetsChangedMsg
    {
        [Key(0)]
        public int UserId;

        /// <summary>
        /// These are union ids. A struct left at its default sends null here, not an empty list.
        /// </summary>
        [Key(1)]
        public List<int> AttackTargetUnions;
    }

    /// <summary>
    /// 通知最后一战开始结算
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLastStandSettle)]
    [MessagePackObject()]
    public struct NotifyLastStandSettleMsg
    {
        /// <summary>
        /// Keys 0 to 13 must keep this numbering on both ends, because MessagePack writes
        /// integer-keyed fields as array positions.
        /// </summary>
        [Key(0)]
        public long FightId;

        [Key(1)]
        public int UserId;

        [Key(2)]
        public int RankScore;

        [Key(3)]
        public int EraseScore;

        [Key(4)]
        public int FightScore;

        [Key(5)]
        public int MaxCombo;

        [Key(6)]
        public int EraseCellCount;

        [Key(7)]
        public int Ranking;

        [Key(8)]
        public bool IsWin;

        [Key(9)]
        public int DivisionExp;

        [Key(10)]
        public List<int> DefeatedUnionsId;

        [Key(11)]
        public string DroppedBoxDefineName;

        /// <summary>
        /// Opaque replay bytes, written as a MessagePack binary value; this may be null.
        /// </summary>
        [Key(12)]
        public byte[] ReplayData;

        [Key(13)]
        public PlayerInfo PlayerInfo;
    }

    /// <summary>
    /// 通知最后一战发起最后一轮攻击
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLastStandLaunchAttack)]
    [MessagePackObject()]
    public struct NotifyLastStandLaunchAttackMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public List<int> AttackTargetUnions;
    }

    /// <summary>
    /// 通知玩家出局
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyPlayerOut)]
    [MessagePackObject()]
    public struct NotifyPlayerOutMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public DateTime CompleteTime;

        [Key(2)]
        public List<int> Attackers;
    }

    /// <summary>
    /// 通知最后一站生成器时间间隔发生变化
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyLastStandSpawnerIntervalChanged)]
    [MessagePackObject()]
    public struct NotifyLastStandSpawnerIntervalChangedMsg
    {
        /// <summary>
        /// OldInterval and NewInterval share a unit that this struct does not fix; comparing them
        /// shows whether spawning got faster or slower.
        /// </summary>
        [Key(0)]
        public long OldInterval;

        [Key(1)]
        public long NewInterval;

        [Key(2)]
        public DateTime SpawnTime;
    }
}
