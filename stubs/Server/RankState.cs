// Stand-in for the game's servers: the contest error codes and the line grid records and contests that RankHandlers.cs answers from.
using System.Collections.Generic;
using Models;

namespace Server
{
    /// <summary>
    /// Error codes of the contest handlers (their own range, beside ServerErrorCode's).
    /// </summary>
    public static class ContestErrorCode
    {
        public const int AlreadyRegistered = 1401;
        public const int NotRegistered = 1402;
        /// <summary>No contest of that define is taking registrations.</summary>
        public const int NotRegistering = 1403;
    }

    /// <summary>
    /// The record of each line grid, the contest of each define and who registered for which.
    /// </summary>
    public class RankState
    {
        private long _nextContestId = 1;

        /// <summary>The record of each line grid (by define name): its fastest player.</summary>
        public Dictionary<string, LineGridRace> LineGridRaces { get; } = new Dictionary<string, LineGridRace>();

        /// <summary>The contest of each define, made when first asked for.</summary>
        public Dictionary<string, Contest> Contests { get; } = new Dictionary<string, Contest>();

        /// <summary>The contest each player registered for (kept once it starts, when Contests has a new one, till the
        /// player is obsoleted or the contest is over).</summary>
        public Dictionary<int, Contest> Registrations { get; } = new Dictionary<int, Contest>();

        /// <summary>The contest presents (contest coins) each player has not been given yet.</summary>
        public Dictionary<int, int> Presents { get; } = new Dictionary<int, int>();

        /// <summary>The seconds to the start of each readied contest, as told.</summary>
        public Dictionary<string, int> ReadyTimes { get; } = new Dictionary<string, int>();

        /// <summary>The rounds and scores of each started contest, till it is over.</summary>
        public Dictionary<Contest, ContestRun> Runs { get; } = new Dictionary<Contest, ContestRun>();

        public long NewContestId() => _nextContestId++;
    }

    /// <summary>
    /// A started contest: its round, the score under which a player is obsoleted, each player's contest score and
    /// the round's fights not settled yet.
    /// </summary>
    public class ContestRun
    {
        public int RoundNumber;
        public int ObsoleteScore;
        /// <summary>The round's players all play one fight: the contest is over after it.</summary>
        public bool IsFinal;
        public Dictionary<int, int> Scores = new Dictionary<int, int>();
        public List<List<int>> Fights = new List<List<int>>();
    }
}
