// Stand-in for the game's servers: the leaderboard handlers (score, division, PVE pass and PVE stars, each with a change tag), line grid races and contests.
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        private const int MaxRanks = 20;

        private readonly RankState _ranks = new RankState();

        /// <summary>
        /// Records a line grid's race by a player, kept when it is faster than the record (for tests and tools).
        /// </summary>
        public void SetLineGridRace(string defineName, int userId, int duration)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                if (player == null || _ranks.LineGridRaces.TryGetValue(defineName, out var old) && old.Duration <= duration)
                    return;
                var race = new LineGridRace { DefineName = defineName, UserId = userId, Duration = duration };
                race.CopyFrom(player);
                _ranks.LineGridRaces[defineName] = race;
            }
        }

        /// <summary>
        /// Readies a define's registering contest: it starts in that many seconds (for tests and tools).
        /// </summary>
        public void ReadyContest(string defineName, int seconds)
        {
            lock (_lock)
            {
                var contest = _ranks.Contests[defineName];
                contest.State = ContestState.Ready;
                _ranks.ReadyTimes[defineName] = seconds;
                foreach (var session in SyncContest(contest, 0, nameof(Contest.State), (int)contest.State))
                    session.Send(new NotifyContestReadyMsg { RemainingReadyTime = seconds });
            }
        }

        /// <summary>
        /// Starts a define's readied contest; a new one of that define then takes registrations (for tests and tools).
        /// </summary>
        public void StartContest(string defineName)
        {
            lock (_lock)
            {
                var contest = _ranks.Contests[defineName];
                contest.State = ContestState.Started;
                _ranks.Contests.Remove(defineName);
                foreach (var session in SyncContest(contest, 0, nameof(Contest.State), (int)contest.State))
                    session.Send(new NotifyContestStartedMsg());
            }
        }

        /// <summary>
        /// Warns a contest player of too passive (or abnormal) play (for tests and tools).
        /// </summary>
        public void WarnContestPlayer(int userId, bool abnormal)
        {
            lock (_lock)
            {
                if (abnormal)
                    SendTo(userId, new NotifyContestAbnormalWarningMsg());
                else
                    SendTo(userId, new NotifyContestPassiveWarningMsg());
            }
        }

        /// <summary>
        /// Keeps contest coins for a player, given when the player next asks for the contest present (for tests and tools).
        /// </summary>
        public void AddContestPresent(int userId, int amount)
        {
            lock (_lock)
                _ranks.Presents[userId] = (_ranks.Presents.TryGetValue(userId, out var old) ? old : 0) + amount;
        }

        /// <summary>
        /// Tells the contest's registered players but one a change of the contest; the sessions told.
        /// </summary>
        private List<Session> SyncContest(Contest contest, int exceptUserId, string propertyName, object value)
        {
            var sessions = _sessions.Where(s => s.UserId != exceptUserId && _ranks.Registrations.TryGetValue(s.UserId, out var c) && c == contest).ToList();
            foreach (var session in sessions)
                SyncUpdate(session, contest, propertyName, value);
            return sessions;
        }

        private void RegisterRankHandlers()
        {
            // Each define of the type has one contest taking registrations.
            On<GetRegisteringContestsReqMsg>((session, req) =>
            {
                var contests = new List<Contest>();
                foreach (var define in (Config.Get("ContestDefines.json") as Newtonsoft.Json.Linq.JObject)?.Properties() ?? Enumerable.Empty<Newtonsoft.Json.Linq.JProperty>())
                {
                    if ((string)define.Value["Type"] != req.Type.ToString())
                        continue;
                    if (!_ranks.Contests.TryGetValue(define.Name, out var contest))
                        _ranks.Contests[define.Name] = contest = new Contest { SyncId = _state.NewSyncId(), Id = _ranks.NewContestId(), DefineName = define.Name, State = ContestState.Registering };
                    contests.Add(contest);
                }
                session.Send(new GetRegisteringContestsRspMsg { ErrorCode = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : 0, Contests = contests });
            });
            On<RegisterContestReqMsg>((session, req) =>
            {
                var player = _state.FindPlayer(session.UserId);
                Contest contest = null;
                var define = req.DefineName == null ? null : Config.Get("ContestDefines.json")?[req.DefineName];
                var code = player == null ? ServerErrorCode.NotInGame
                    : _ranks.Registrations.ContainsKey(player.UserId) ? ContestErrorCode.AlreadyRegistered
                    : define == null || !_ranks.Contests.TryGetValue(req.DefineName, out contest) || contest.State != ContestState.Registering ? ContestErrorCode.NotRegistering
                    : Pay(session, player, Enum.Parse<CurrencyType>((string)define["CurrencyType"]), (int)define["Price"]);
                if (code == 0)
                {
                    contest.PlayerCount++;
                    contest.TotalPlayerCount++;
                    _ranks.Registrations[player.UserId] = contest;
                }
                session.Send(new RegisterContestRspMsg { ErrorCode = code, Contest = code == 0 ? contest : null });
                if (code == 0)
                    SyncContest(contest, player.UserId, nameof(Contest.PlayerCount), contest.PlayerCount);
            });
            // Leaving is possible till the contest is readied; the price is given back.
            On<UnregisterContestReqMsg>((session, req) =>
            {
                var player = _state.FindPlayer(session.UserId);
                Contest contest = null;
                var code = player == null ? ServerErrorCode.NotInGame
                    : !_ranks.Registrations.TryGetValue(player.UserId, out contest) ? ContestErrorCode.NotRegistered
                    : contest.State != ContestState.Registering ? ContestErrorCode.NotRegistering : 0;
                if (code == 0)
                {
                    var define = Config.Get("ContestDefines.json")[contest.DefineName];
                    AddCurrency(session, player, Enum.Parse<CurrencyType>((string)define["CurrencyType"]), (int)define["Price"]);
                    contest.PlayerCount--;
                    _ranks.Registrations.Remove(player.UserId);
                }
                session.Send(new UnregisterContestRspMsg { ErrorCode = code });
                if (code == 0)
                    SyncContest(contest, 0, nameof(Contest.PlayerCount), contest.PlayerCount);
            });
            // No round is played here (the contest fight is not served), so a restored registration has no ranks.
            On<ResotreContestReqMsg>((session, req) =>
            {
                Contest contest = null;
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : !_ranks.Registrations.TryGetValue(session.UserId, out contest) ? ContestErrorCode.NotRegistered : 0;
                session.Send(new ResotreContestRspMsg
                {
                    ErrorCode = code,
                    Contest = contest,
                    RemainingReadyTime = contest != null && contest.State == ContestState.Ready ? _ranks.ReadyTimes[contest.DefineName] : 0,
                    Ranks = new List<ContestRank>(),
                    ObsoleteScore = contest == null ? 0 : (int)Config.Get("ContestDefines.json")[contest.DefineName]["FirstObsoleteScore"],
                });
            });
            On<GetContestPresentReqMsg>((session, req) =>
            {
                var player = _state.FindPlayer(session.UserId);
                var amount = player != null && _ranks.Presents.TryGetValue(player.UserId, out var kept) ? kept : 0;
                if (amount > 0)
                {
                    _ranks.Presents.Remove(player.UserId);
                    AddCurrency(session, player, CurrencyType.ContestCoin, amount);
                }
                session.Send(new GetContestPresentRspMsg { ErrorCode = player == null ? ServerErrorCode.NotInGame : 0, Amount = amount });
            });
            // A line grid of the defines with no record yet answers a race of no player.
            On<GetLineGridRaceReqMsg>((session, req) =>
            {
                var known = req.DefinName != null && Config.Get("LineGridFileDefines.json")?[req.DefinName] != null;
                if (!known || !_ranks.LineGridRaces.TryGetValue(req.DefinName, out var race))
                    race = known ? new LineGridRace { DefineName = req.DefinName, NickName = string.Empty } : null;
                session.Send(new GetLineGridRaceRspMsg { ErrorCode = known ? 0 : ServerErrorCode.InvalidArgument, Race = race });
            });
            On<GetLineGridRaceRanksReqMsg>((session, req) =>
            {
                var ranks = _ranks.LineGridRaces.Values.OrderBy(r => r.DefineName, StringComparer.Ordinal).ToList();
                long tag = 17;
                foreach (var r in ranks)
                    tag = tag * 31 + r.UserId * 7919L + r.Duration + r.DefineName.Length;
                // An unchanged list is not sent again.
                session.Send(new GetLineGridRaceRanksRspMsg { ErrorCode = 0, Ranks = tag == req.ChangeTag ? null : ranks, ChangeTag = tag });
            });
            // The current lists come from the players' values now; no history is kept, so the last week's or
            // season's lists are empty.
            On<GetScoreRanksReqMsg>((session, req) =>
            {
                var (ranks, mine, tag, code) = Ranks(session.UserId, req.Type != ScoreRankType.LastWeek, p => p.Score, (p, place) =>
                {
                    var rank = new ScoreRank { Place = place, Score = p.Score };
                    rank.CopyFrom(p);
                    return rank;
                }, r => r.Score);
                session.Send(new GetScoreRanksRspMsg { ErrorCode = code, Type = req.Type, Ranks = ranks, MyRank = mine, ChangeTag = tag });
            });
            On<GetDivisionRanksReqMsg>((session, req) =>
            {
                var (ranks, mine, tag, code) = Ranks(session.UserId, req.Type != DivisionRankType.LastSeason, p => p.DivisionExp, (p, place) =>
                {
                    var rank = new DivisionRank { Place = place, DivisionExp = p.DivisionExp };
                    rank.CopyFrom(p);
                    return rank;
                }, r => r.DivisionExp);
                session.Send(new GetDivisionRanksRspMsg { ErrorCode = code, Type = req.Type, Ranks = ranks, MyRank = mine, ChangeTag = tag });
            });
            On<GetStarRanksReqMsg>((session, req) =>
            {
                var (ranks, mine, tag, code) = Ranks(session.UserId, req.Type == StarRankType.ThisWeek, p => p.TotalPVEStar, (p, place) =>
                {
                    var rank = new StarRank { Place = place, Star = p.TotalPVEStar };
                    rank.CopyFrom(p);
                    return rank;
                }, r => r.Star);
                session.Send(new GetStarRanksRspMsg { ErrorCode = code, Type = req.Type, Ranks = ranks, MyRank = mine, ChangeTag = tag });
            });
            // The server keeps no chapter table, so a pass rank names no level (indexes -1) and players go by
            // their passed-level count.
            On<GetPassRanksReqMsg>((session, req) =>
            {
                var (ranks, mine, tag, code) = Ranks(session.UserId, req.Type == PassRankType.ThisWeek, p => p.PVELevelRecords?.Count ?? 0, (p, place) =>
                {
                    var rank = new PassRank { Place = place, ChapterIndex = -1, LevelIndex = -1 };
                    rank.CopyFrom(p);
                    return rank;
                }, r => r.Place);
                session.Send(new GetPassRanksRspMsg { ErrorCode = code, Type = req.Type, Ranks = ranks, MyRank = mine, ChangeTag = tag });
            });
        }

        /// <summary>
        /// The top players by value (ties by user id), the asker's own entry (place 0 when out of the list), and a
        /// change tag made from the list's users and values: it changes when the list does and is never 0.
        /// </summary>
        private (List<TRank> ranks, TRank mine, long tag, int code) Ranks<TRank>(int userId, bool current, Func<Player, int> value,
            Func<Player, int, TRank> make, Func<TRank, int> tagValue)
        {
            var me = _state.FindPlayer(userId);
            if (me == null)
                return (null, default, 0, ServerErrorCode.NotInGame);
            var players = current ? _state.Players.Values.OrderByDescending(value).ThenBy(p => p.UserId).Take(MaxRanks).ToList() : new List<Player>();
            var ranks = players.Select((p, i) => make(p, i + 1)).ToList();
            var place = players.IndexOf(me) + 1;
            long tag = 17;
            foreach (var (p, r) in players.Zip(ranks, (p, r) => (p, r)))
                tag = tag * 31 + p.UserId * 7919L + tagValue(r) + (p.NickName ?? "").Length;
            return (ranks, make(me, place), tag == 0 ? 1 : tag, 0);
        }
    }
}
