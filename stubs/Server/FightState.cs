// Stand-in for the game's servers: a running fight, its players and boards.
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class FightErrorCode
    {
        public const int NotInFight = 904;
        /// <summary>A cell that is gone, frozen or protected.</summary>
        public const int CellNotChoosable = 15013;
        /// <summary>Two cells that are no pair or have no path of at most two turns.</summary>
        public const int CannotConnect = 15014;
        /// <summary>A skill the player has not, or has fired as often as it may.</summary>
        public const int SkillUsedUp = 1108;
        public const int ReplayNotFound = 908;
    }

    /// <summary>
    /// One fight: its map, the sync data all its players share (a board and a context a union), and
    /// the players who left it.
    /// </summary>
    public class Fight
    {
        public long Id { get; set; }
        public string MapName { get; set; }
        public JObject Map { get; set; }
        public PVPRestoreFightSyncData Data { get; set; }
        public DateTime StartTime { get; set; }
        public HashSet<int> Escaped { get; } = new HashSet<int>();
        /// <summary>The unions whose board is cleared, first first (a race's).</summary>
        public List<int> ClearedUnions { get; } = new List<int>();
        /// <summary>The players still in it (the result view's close takes them out).</summary>
        public HashSet<int> UserIds { get; } = new HashSet<int>();

        /// <summary>What happened, for its replay.</summary>
        public List<ReplayRecord> Replay { get; } = new List<ReplayRecord>();

        /// <summary>
        /// Records what happened now (its sequence: the ticks since the start).
        /// </summary>
        public void Record(ReplayRecord record)
        {
            record.Sequence = (DateTime.UtcNow - StartTime).Ticks;
            record.Mode = Map["GameMode"].ToObject<GameMode>();
            record.GameType = GameType.PVP;
            Replay.Add(record);
        }

        public bool IsLastStand => Map.Value<string>("GameMode") == nameof(GameMode.LastStand);

        public bool Ended => Data.StateId == PVPFightStateId.BattleSettleState;

        public bool Battling => Data.StateId == PVPFightStateId.RelaxedBattlingState || Data.StateId == PVPFightStateId.SeriousBattlingState;

        public PVPFightContext ContextOf(int userId) => Data.Contexts.FirstOrDefault(c => c.UserId == userId);
    }
}
