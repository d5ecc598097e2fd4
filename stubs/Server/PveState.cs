// Stand-in for the game's servers: the state of a PVE fight and the PVE error codes.
using System;
using Models;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// The client's own texts are in Config/ErrorCode.json.
    /// </summary>
    public static class PveErrorCode
    {
        /// <summary>The level lies after the player's latest level.</summary>
        public const int LevelLocked = 1501;
        public const int NotEnoughPower = 1502;
        /// <summary>The two cells are not one card, or no path of three lines links them (the client's own code).</summary>
        public const int CannotConnect = 15014;
        /// <summary>No bomb has been earned by score.</summary>
        public const int NoBomb = 1503;
    }

    /// <summary>
    /// One player's PVE fight: its map and level, the sync data the client restores from, the combo's deadline
    /// and the end of its time.
    /// </summary>
    public class PveFight
    {
        public string MapName { get; set; }
        public string LevelName { get; set; }
        /// <summary>The level's row of PVELevels.json.</summary>
        public JObject Level { get; set; }
        public int ComboSeconds { get; set; }
        public PVERestoreFightSyncData Data { get; set; }
        public DateTime ComboDeadline { get; set; }
        public DateTime Deadline { get; set; }

        public PVEFightContext Context => Data.Contexts[0];

        public LineGrid Grid => Data.LineGrids[0];
    }

    public partial class GameServerHost
    {
        /// <summary>
        /// The score of each bomb step: a bomb is earned each time the score passes the next step.
        /// </summary>
        private const int PveBombScoreStep = 20;

        /// <summary>
        /// Diamonds a rebirth costs.
        /// </summary>
        private const int PveRebornDiamond = 10;

        private readonly Random _pveRandom = new Random();
    }
}
