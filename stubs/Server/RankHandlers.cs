// Stand-in for the game's servers: the leaderboard handlers (score, division, PVE pass and PVE stars, each with a change tag), line grid races and contests with their rounds and fights.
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
        /// Starts a define's readied contest, each player with the define's initial score; a new one of that define
        /// then takes registrations (for tests and tools).
        /// </summary>
        public void StartContest(string defineName)
        {
            lock (_lock)
            {
                var contest = _ranks.Contests[defineName];
                contest.State = ContestState.Started;
                _ranks.Contests.Remove(defineName);
                var define = Config.Get("ContestDefines.json")[defineName];
                var run = _ranks.Runs[contest] = new ContestRun { ObsoleteScore = (int)define["FirstObsoleteScore"] };
                foreach (var userId in PlayersOf(contest))
                    run.Scores[userId] = (int)define["InitialScore"];
                foreach (var session in SyncContest(contest, 0, nameof(Contest.State), (int)contest.State))
                    session.Send(new NotifyContestStartedMsg());
            }
        }

        /// <summary>
        /// Starts the next round of a define's started contest: its players still in are told the round and the ranks,
        /// then play in fights of the define's player count on its map (for tests and tools).
        /// </summary>
        public void StartContestRound(string defineName)
        {
            lock (_lock)
            {
                var (contest, run) = _ranks.Runs.First(r => r.Key.DefineName == defineName);
                var define = Config.Get("ContestDefines.json")[defineName];
                var perFight = (int)define["PlayerCountPerRound"];
                var players = PlayersOf(contest);
                run.RoundNumber++;
                run.IsFinal = players.Count <= perFight;
                run.Fights = players.Select((userId, i) => (userId, i)).GroupBy(p => p.i / perFight, p => p.userId).Select(g => g.ToList()).ToList();
                var ranks = ContestRanks(run, define);
                foreach (var userId in players)
                    SendTo(userId, new NotifyContestRoundStartedMsg { RoundNumber = run.RoundNumber, ObsoleteScore = run.ObsoleteScore, Ranks = ranks, MyRank = ranks.Find(r => r.UserId == userId) });
                foreach (var fight in run.Fights)
                    StartFight((string)define["MapName"], fight);
            }
        }

        /// <summary>
        /// Ends the contest fight of the first player named, with the round score each of its players made (none for
        /// those not named): they are told the result, best score first, and the fight ends; the contest's players
        /// hear the new ranks and the fights still pending, and after the round's last fight that the round is
        /// finished (for tests and tools).
        /// </summary>
        public void SettleContestFight(params (int userId, int score)[] scores)
        {
            lock (_lock)
            {
                var contest = _ranks.Registrations[scores[0].userId];
                var run = _ranks.Runs[contest];
                var define = Config.Get("ContestDefines.json")[contest.DefineName];
                var fight = run.Fights.Find(f => f.Contains(scores[0].userId));
                run.Fights.Remove(fight);
                var played = _fights[fight[0]];
                var results = fight.Select(userId => (userId, score: scores.FirstOrDefault(s => s.userId == userId).score))
                    .OrderByDescending(s => s.score).ThenBy(s => s.userId)
                    .Select((s, i) => new ContestSettleInfo
                    {
                        UserId = s.userId,
                        Union = played.ContextOf(s.userId).Union,
                        Ranking = i + 1,
                        Score = s.score,
                        ContestScore = run.Scores[s.userId] += s.score,
                        PlayerInfo = PlayerInfoOf(_state.FindPlayer(s.userId)),
                    }).ToList();
                var settle = new NotifyContestSettleMsg
                {
                    WinnerUnion = results[0].Union,
                    SpentTime = DateTime.UtcNow - played.StartTime,
                    FightId = played.Id,
                    RaceRecord = _ranks.LineGridRaces.TryGetValue(played.Data.LineGridName, out var race) ? race : null,
                    Results = results,
                    MapName = played.MapName,
                    BattleEnded = true,
                };
                foreach (var userId in fight)
                {
                    _fights.Remove(userId);
                    SendTo(userId, settle);
                    SendTo(userId, new NotifyQuitFightMsg { MapName = played.MapName });
                }
                var ranks = ContestRanks(run, define);
                foreach (var userId in PlayersOf(contest))
                    SendTo(userId, new NotifyContestSettlementMsg { Ranks = ranks, MyRank = ranks.Find(r => r.UserId == userId), PendingFightCount = run.Fights.Count });
                if (run.Fights.Count == 0)
                    FinishContestRound(contest, run, false);
            }
        }

        /// <summary>
        /// Closes a define's started contests, as the end of its time range does: their players are told the contest
        /// is over and leave it (for tests and tools).
        /// </summary>
        public void EndContest(string defineName)
        {
            lock (_lock)
            {
                foreach (var (contest, run) in _ranks.Runs.Where(r => r.Key.DefineName == defineName).ToList())
                    FinishContestRound(contest, run, true);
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

        /// <summary>
        /// The players still in a contest, by user id.
        /// </summary>
        private List<int> PlayersOf(Contest contest)
        {
            return _ranks.Registrations.Where(r => r.Value == contest).Select(r => r.Key).OrderBy(userId => userId).ToList();
        }

        /// <summary>
        /// Everyone who played the contest by contest score (ties by user id), with the award of each place.
        /// </summary>
        private List<ContestRank> ContestRanks(ContestRun run, Newtonsoft.Json.Linq.JToken define)
        {
            return run.Scores.OrderByDescending(s => s.Value).ThenBy(s => s.Key).Select((s, i) =>
            {
                var player = _state.FindPlayer(s.Key);
                var scheme = define["AwardSchemes"].FirstOrDefault(a => (int)a["PlaceRange"]["MinValue"] <= i + 1 && i + 1 <= (int)a["PlaceRange"]["MaxValue"]);
                return new ContestRank
                {
                    Place = i + 1, UserId = s.Key, NickName = player.NickName, HeadIcon = player.HeadIcon, HeadFrame = player.HeadFrame,
                    Sex = player.Sex, Fashion = player.Fashion, Score = s.Value, Award = (string)scheme?["Award"],
                };
            }).ToList();
        }

        /// <summary>
        /// The round is finished: players under the obsolete score leave the contest, which is over after its final
        /// round, when no one is left or when it closes; each player is told, and all leave an over contest.
        /// </summary>
        private void FinishContestRound(Contest contest, ContestRun run, bool closed)
        {
            var define = Config.Get("ContestDefines.json")[contest.DefineName];
            var players = PlayersOf(contest);
            var obsoleted = players.Where(userId => run.Scores[userId] < run.ObsoleteScore).ToList();
            var remaining = players.Count - obsoleted.Count;
            var over = closed || run.IsFinal || remaining == 0;
            var ranks = ContestRanks(run, define);
            foreach (var userId in players)
            {
                SendTo(userId, new NotifyContestRoundFinishedMsg
                {
                    Ranks = ranks,
                    MyRank = ranks.Find(r => r.UserId == userId),
                    IsObsoleted = obsoleted.Contains(userId),
                    IsOver = over,
                    IsBeforeOver = !over && remaining <= (int)define["PlayerCountPerRound"],
                });
                if (over || obsoleted.Contains(userId))
                    _ranks.Registrations.Remove(userId);
            }
            if (over)
                _ranks.Runs.Remove(contest);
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
            // A contest not started yet has no round and no ranks.
            On<ResotreContestReqMsg>((session, req) =>
            {
                Contest contest = null;
                ContestRun run = null;
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : !_ranks.Registrations.TryGetValue(session.UserId, out contest) ? ContestErrorCode.NotRegistered : 0;
                var define = contest == null ? null : Config.Get("ContestDefines.json")[contest.DefineName];
                var ranks = contest != null && _ranks.Runs.TryGetValue(contest, out run) ? ContestRanks(run, define) : new List<ContestRank>();
                session.Send(new ResotreContestRspMsg
                {
                    ErrorCode = code,
                    Contest = contest,
                    RemainingReadyTime = contest != null && contest.State == ContestState.Ready ? _ranks.ReadyTimes[contest.DefineName] : 0,
                    RoundNumber = run?.RoundNumber ?? 0,
                    Ranks = ranks,
                    MyRank = ranks.Find(r => r.UserId == session.UserId),
                    ObsoleteScore = run?.ObsoleteScore ?? (define == null ? 0 : (int)define["FirstObsoleteScore"]),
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
