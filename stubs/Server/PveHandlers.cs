// Stand-in for the game's servers: PVE chapters and levels, from the level the player may play to its fight and settle.
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Common;
using Models;
using Models.Interface;
using Models.Msgs;
using Network;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>
        /// Each player's PVE fight.
        /// </summary>
        private readonly Dictionary<int, PveFight> _pveFights = new Dictionary<int, PveFight>();

        private void RegisterPveHandlers()
        {
            On<StartFightReqMsg>(HandleStartPveFight);
            On<PVEUseBombReqMsg>(HandlePveUseBomb);
            On<PVEBuyRebornReqMsg>(HandlePveBuyReborn);
            // The requests of every fight: a player in a PVE fight is answered here, any other by the fight handlers.
            OnPve<ReportReadyMsg>((session, fight, req) => session.Send(new PVERestoreSyncDataMsg { Data = fight.Data }));
            OnPve<ReportStandbyMsg>((session, fight, req) =>
            {
                if (fight.Data.StateId == PVEFightStateId.WaitClientReportStandbyState)
                    ChangePveState(session, fight, PVEFightStateId.ChuZhiState, fight.Level.Value<long>("ChuZhiDurationMs"));
            });
            OnPve<ConnectLineCellReqMsg>(HandlePveConnectLineCell);
            OnPve<QuitFightReqMsg>((session, fight, req) =>
            {
                _pveFights.Remove(session.UserId);
                session.Send(new QuitFightRspMsg { ErrorCode = 0 });
                session.Send(new NotifyQuitFightMsg());
            });
        }

        /// <summary>
        /// Registers the PVE answer to a request that the other fights also send; the handler registered before
        /// answers a player who is in no PVE fight.
        /// </summary>
        private void OnPve<T>(Action<Session, PveFight, T> handler) where T : struct
        {
            _handlers.TryGetValue(typeof(T), out var other);
            _handlers[typeof(T)] = (session, package) =>
            {
                if (_pveFights.TryGetValue(session.UserId, out var fight))
                    handler(session, fight, package.GetMessage<T>());
                else
                    other?.Invoke(session, package);
            };
        }

        /// <summary>
        /// Test hook, as the fight's clock would: the fight's time is up, and the rebirth is offered.
        /// </summary>
        public void EndPveFightTime(int userId)
        {
            lock (_lock)
            {
                if (_pveFights.TryGetValue(userId, out var fight))
                    ChangePveState(SessionOf(userId), fight, PVEFightStateId.BuyRebornCountdownState, 0);
            }
        }

        /// <summary>
        /// The first level of the first chapter: the latest level a new player may play.
        /// </summary>
        private string FirstPveLevelName()
        {
            return (Config.Get("PVEChapters.json") as JArray)?.FirstOrDefault()?["LevelNames"]?.FirstOrDefault()?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// A PVE map's level, unlocked (not after the player's latest level), for its power (Misc PVECostPower) and
        /// one of each boost item taken in.
        /// </summary>
        private void HandleStartPveFight(Session session, StartFightReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var map = MapOf(req.MapName);
            var levelName = (string)map?["PVELevelName"];
            var levels = PveLevelNames();
            var passives = req.PassiveSkillsProps ?? new List<string>();
            var cost = Config.MiscInt("PVECostPower", 0);
            int code;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if ((string)map?["GameType"] != nameof(GameType.PVE) || !levels.Contains(levelName))
                code = ServerErrorCode.InvalidArgument;
            else if (levels.IndexOf(levelName) > levels.IndexOf(player.LastPVELevelName))
                code = PveErrorCode.LevelLocked;
            else if (player.Power < cost)
                code = PveErrorCode.NotEnoughPower;
            else if (passives.Any(name => (player.GetPropsRecord(name)?.Count ?? 0) <= 0))
                code = ProgressErrorCode.PropsNotFound;
            else
                code = 0;
            session.Send(new StartFightRspMsg { ErrorCode = code, MapName = req.MapName });
            if (code != 0)
                return;

            player.Power -= cost;
            SyncUpdate(session, player, nameof(Player.Power), player.Power);
            foreach (var name in passives)
                AddProps(session, player, name, -1);
            _pveFights[player.UserId] = NewPveFight(player, req.MapName, map, levelName);
            session.Send(new NotifyStartFightMsg { MapName = req.MapName });
        }

        private PveFight NewPveFight(Player player, string mapName, JObject map, string levelName)
        {
            var gridName = map["LineGridFile"][0].ToString();
            var grid = LineGrid.Create();
            grid.Init(Config.Get(gridName + ".json").ToObject<LineGridConfig>(), new SyncIds(_state));
            var cards = map["LineCards"].Values<string>().ToArray();
            var index = 0;
            foreach (var cell in grid.Cells.Values.OrderBy(c => c.Id))
            {
                var define = DefineOf("LineCellDefines.json", cell.DefineName);
                cell.UserId = player.UserId;
                cell.MaxHP = (int?)define?["MaxHP"] ?? 1;
                cell.HP = (int?)define?["InitialHP"] ?? 1;
                cell.PveScoreValue = (int?)define?["ScoreValue"] ?? 0;
                cell.CellConnectMethod = (LineCellConnectMethod)Enum.Parse(typeof(LineCellConnectMethod), (string)define?["ConnectMethod"] ?? nameof(LineCellConnectMethod.Any));
                // Two cells a card, so every card can be connected.
                cell.CardDefineName = cards[index++ / 2 % cards.Length];
                cell.State = (LineCellState)Enum.Parse(typeof(LineCellState), (string)define?["InitialState"] ?? nameof(LineCellState.Destroyable));
            }
            var context = new PVEFightContext
            {
                SyncId = _state.NewSyncId(),
                UserId = player.UserId,
                PropsSkillsStatus = new LongKeySyncDictionary<PropsSkillStatus>(),
                TargetCellsCompleteCount = new StrKeySyncDictionary<PveTargetCompletion>(),
                NextBombScoreThreshold = PveBombScoreStep,
            };
            foreach (var target in (Config.Get("PveLevelsPassTargets.json")?[levelName] as JArray ?? new JArray()).OfType<JObject>())
            {
                var completion = new PveTargetCompletion
                {
                    SyncId = _state.NewSyncId(),
                    UserId = player.UserId,
                    CollectType = (PveLevelCollectType)Enum.Parse(typeof(PveLevelCollectType), (string)target["CollectType"]),
                    CellDefineName = (string)target["CellDefineName"] ?? string.Empty,
                    CardDefineName = (string)target["CardDefineName"] ?? string.Empty,
                    TargetCount = (int)target["Amount"],
                };
                context.TargetCellsCompleteCount.Add(completion.CollectType == PveLevelCollectType.CellDefineName ? completion.CellDefineName : completion.CardDefineName, completion);
            }
            return new PveFight
            {
                MapName = mapName,
                LevelName = levelName,
                Level = (JObject)Config.Get("PVELevels.json")[levelName],
                ComboSeconds = (int?)map["ComboCountDownSecond"] ?? 0,
                Data = new PVERestoreFightSyncData
                {
                    StateId = PVEFightStateId.WaitClientReportStandbyState,
                    LineGridName = gridName,
                    LineGrids = new SortedList<int, LineGrid> { { 0, grid } },
                    Contexts = new List<PVEFightContext> { context },
                    BattleDurationLimit = (long?)Config.Get("PVELevels.json")[levelName]?["ChuZhiDurationMs"] ?? 0,
                },
            };
        }

        /// <summary>
        /// Two cells of one card, linked by a path of at most three lines, are taken off: the score (ScoreValue of
        /// the cells), the combo (connects within the map's ComboCountDownSecond), the targets and the bomb follow.
        /// </summary>
        private void HandlePveConnectLineCell(Session session, PveFight fight, ConnectLineCellReqMsg req)
        {
            var grid = fight.Grid;
            var start = grid.GetCell(req.StartCellId) as LineCell;
            var end = grid.GetCell(req.EndCellId) as LineCell;
            var path = new List<LinePoint>();
            int code;
            if (fight.Data.StateId != PVEFightStateId.ChuZhiState)
                code = ChatErrorCode.NotInFight;
            else if (start == null || end == null || start == end || !LinkChecker.Check(grid, start.LinePoint, end.LinePoint, path))
                code = PveErrorCode.CannotConnect;
            else
                code = 0;
            session.Send(new ConnectLineCellRspMsg { ErrorCode = code, StartCellId = req.StartCellId, EndCellId = req.EndCellId });
            if (code != 0)
                return;

            var context = fight.Context;
            var now = DateTime.UtcNow;
            context.ComboCount = now <= fight.ComboDeadline ? context.ComboCount + 1 : 1;
            fight.ComboDeadline = now.AddSeconds(fight.ComboSeconds);
            context.MaxComboCount = Math.Max(context.MaxComboCount, context.ComboCount);
            SyncUpdate(session, context, nameof(PVEFightContext.ComboCount), context.ComboCount);
            SyncUpdate(session, context, nameof(PVEFightContext.MaxComboCount), context.MaxComboCount);
            session.Send(new NotifyConnectLineCellMsg { OperatorId = session.UserId, Union = context.Union, Path = path, StartCellId = start.Id, EndCellId = end.Id });
            DestroyPveCells(session, fight, new[] { start, end });
            if (context.Score >= context.NextBombScoreThreshold && !context.CanUseBomb)
            {
                context.CanUseBomb = true;
                context.LastBombScoreThreshold = context.NextBombScoreThreshold;
                context.NextBombScoreThreshold += PveBombScoreStep;
                SyncUpdate(session, context, nameof(PVEFightContext.CanUseBomb), true);
                SyncUpdate(session, context, nameof(PVEFightContext.LastBombScoreThreshold), context.LastBombScoreThreshold);
                SyncUpdate(session, context, nameof(PVEFightContext.NextBombScoreThreshold), context.NextBombScoreThreshold);
                session.Send(new NotifyGetScoreBombMsg { GetAtPosition = end.LinePoint });
            }
            SettlePveIfDone(session, fight);
        }

        /// <summary>
        /// The bomb earned by score takes off the target cell and another of its card.
        /// </summary>
        private void HandlePveUseBomb(Session session, PVEUseBombReqMsg req)
        {
            _pveFights.TryGetValue(session.UserId, out var fight);
            var target = fight?.Grid.GetCell(req.TargetCellId) as LineCell;
            int code;
            if (fight == null || fight.Data.StateId != PVEFightStateId.ChuZhiState)
                code = ChatErrorCode.NotInFight;
            else if (!fight.Context.CanUseBomb)
                code = PveErrorCode.NoBomb;
            else if (target == null || !target.IsDestroyable || target.IsEmpty)
                code = ServerErrorCode.InvalidArgument;
            else
                code = 0;
            var destroyed = new List<long>();
            if (code == 0)
            {
                var cells = new List<LineCell> { target };
                var other = fight.Grid.Cells.Values.FirstOrDefault(c => c != target && c.IsDestroyable && !c.IsEmpty && c.CardDefineName == target.CardDefineName);
                if (other != null)
                    cells.Add(other);
                fight.Context.CanUseBomb = false;
                SyncUpdate(session, fight.Context, nameof(PVEFightContext.CanUseBomb), false);
                DestroyPveCells(session, fight, cells);
                destroyed.AddRange(cells.Select(c => c.Id));
            }
            session.Send(new PVEUseBombRspMsg { ErrorCode = code, DestroyedCellsId = destroyed, TargetCellId = req.TargetCellId });
            if (code == 0)
                SettlePveIfDone(session, fight);
        }

        /// <summary>
        /// Offered when the time is up: a rebirth for PveRebornDiamond diamonds gives the level's time again; not
        /// buying ends the fight failed.
        /// </summary>
        private void HandlePveBuyReborn(Session session, PVEBuyRebornReqMsg req)
        {
            _pveFights.TryGetValue(session.UserId, out var fight);
            var player = _state.FindPlayer(session.UserId);
            int code;
            if (fight == null || player == null || fight.Data.StateId != PVEFightStateId.BuyRebornCountdownState)
                code = ChatErrorCode.NotInFight;
            else if (req.Buy)
                code = Pay(session, player, CurrencyType.Diamond, PveRebornDiamond);
            else
                code = 0;
            session.Send(new PVEBuyRebornRspMsg { ErrorCode = code });
            if (code != 0)
                return;
            if (req.Buy)
            {
                ChangePveState(session, fight, PVEFightStateId.RebornState, 0);
                ChangePveState(session, fight, PVEFightStateId.ChuZhiState, fight.Level.Value<long>("ChuZhiDurationMs"));
            }
            else
            {
                SettlePve(session, fight, false);
            }
        }

        private void DestroyPveCells(Session session, PveFight fight, IEnumerable<LineCell> cells)
        {
            var context = fight.Context;
            foreach (var cell in cells)
            {
                cell.Injure(cell.HP, anyState: true);
                SyncUpdate(session, cell, nameof(LineCell.HP), cell.HP);
                SyncUpdate(session, cell, nameof(LineCell.State), (int)cell.State);
                context.Score += cell.PveScoreValue;
                foreach (var completion in context.TargetCellsCompleteCount.Values)
                {
                    var collected = completion.CollectType == PveLevelCollectType.CellDefineName ? cell.DefineName == completion.CellDefineName : cell.CardDefineName == completion.CardDefineName;
                    if (collected && completion.Count < completion.TargetCount)
                    {
                        completion.Count++;
                        SyncUpdate(session, completion, nameof(PveTargetCompletion.Count), completion.Count);
                    }
                }
            }
            SyncUpdate(session, context, nameof(PVEFightContext.Score), context.Score);
        }

        /// <summary>
        /// The level is passed once every target is reached and the board is clear.
        /// </summary>
        private void SettlePveIfDone(Session session, PveFight fight)
        {
            if (fight.Context.TargetCellsCompleteCount.Values.All(t => t.Count >= t.TargetCount) && fight.Grid.DestroyableCellsCount <= 0)
                SettlePve(session, fight, true);
        }

        /// <summary>
        /// Ends the fight: on a pass the stars (by the time left against the level's Star1..3Score), the level's drops
        /// and the record (best stars, total stars, the next level unlocked), then the quit notice.
        /// </summary>
        private void SettlePve(Session session, PveFight fight, bool win)
        {
            var player = _state.FindPlayer(session.UserId);
            var remaining = (long)(fight.Deadline - DateTime.UtcNow).TotalMilliseconds;
            var stars = !win ? 0 : remaining >= fight.Level.Value<long>("Star3Score") ? 3 : remaining >= fight.Level.Value<long>("Star2Score") ? 2 : 1;
            var drops = win ? PveDrops(session, player, (string)fight.Level["DropName"]) : new List<DropResult>();
            fight.Context.BattleEnded = true;
            fight.Context.CompletedBattle = win;
            SyncUpdate(session, fight.Context, nameof(PVEFightContext.BattleEnded), true);
            SyncUpdate(session, fight.Context, nameof(PVEFightContext.CompletedBattle), win);
            ChangePveState(session, fight, PVEFightStateId.BattleendState, 0);
            session.Send(new NotifyPVEModeSettleMsg { IsWin = win, Score = fight.Context.Score, Stars = stars, ExtraCoin = 0, AwardDrops = drops });
            if (win)
                RecordPveLevel(session, player, fight.LevelName, stars);
            ChangePveState(session, fight, PVEFightStateId.BattleSettleState, 0);
            session.Send(new NotifyFightAwardCompletedMsg { MapName = fight.MapName });
            _pveFights.Remove(session.UserId);
            session.Send(new NotifyQuitFightMsg());
        }

        private void RecordPveLevel(Session session, Player player, string levelName, int stars)
        {
            if (player.PVELevelRecords.TryGetValue(levelName, out var record))
            {
                if (stars > record.Star)
                {
                    player.TotalPVEStar += stars - record.Star;
                    record.Star = stars;
                    SyncUpdate(session, record, nameof(PVELevelRecord.Star), stars);
                }
            }
            else
            {
                record = new PVELevelRecord { SyncId = _state.NewSyncId(), UserId = player.UserId, LevelName = levelName, Star = stars };
                player.PVELevelRecords.Add(levelName, record);
                player.TotalPVEStar += stars;
                session.Send(new ClientSyncStrKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.PVELevelRecords), Key = levelName, ObjectBytes = MessagePackSerializer.Serialize(record) });
            }
            SyncUpdate(session, player, nameof(Player.TotalPVEStar), player.TotalPVEStar);
            player.LastPassedPVELevelName = levelName;
            SyncUpdate(session, player, nameof(Player.LastPassedPVELevelName), levelName);
            var levels = PveLevelNames();
            var next = levels.IndexOf(levelName) + 1;
            if (levelName == player.LastPVELevelName && next < levels.Count)
            {
                player.LastPVELevelName = levels[next];
                SyncUpdate(session, player, nameof(Player.LastPVELevelName), player.LastPVELevelName);
            }
        }

        /// <summary>
        /// Rolls the level's DropDefine, scheme by scheme (Probability in 100): coin, diamond and items are given;
        /// the other kinds are given by their own features and are not rolled here.
        /// </summary>
        private List<DropResult> PveDrops(Session session, Player player, string dropName)
        {
            var drops = new List<DropResult>();
            foreach (var scheme in (DefineOf("DropDefines.json", dropName)?["Schemes"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var type = (DropType)Enum.Parse(typeof(DropType), (string)scheme["Type"]);
                if (_pveRandom.Next(1, 101) > (int)scheme["Probability"])
                    continue;
                switch (type)
                {
                    case DropType.Coin:
                    case DropType.Diamond:
                        var amount = _pveRandom.Next((int)scheme["MinValue"], (int)scheme["MaxValue"]);
                        AddCurrency(session, player, type == DropType.Coin ? CurrencyType.Coin : CurrencyType.Diamond, amount);
                        drops.Add(new DropResult { Type = type, IntValue = amount });
                        break;
                    case DropType.Props:
                        var name = scheme["Values"].Values<string>().ElementAt(_pveRandom.Next(scheme["Values"].Count()));
                        var count = _pveRandom.Next((int)scheme["MinCount"], (int)scheme["MaxCount"] + 1);
                        AddProps(session, player, name, count);
                        drops.Add(new DropResult { Type = type, StrValue = name, StrValueCount = count });
                        break;
                }
            }
            return drops;
        }

        private void ChangePveState(Session session, PveFight fight, int stateId, long remainingTime)
        {
            fight.Data.StateId = stateId;
            fight.Data.RemainingTime = remainingTime;
            if (stateId == PVEFightStateId.ChuZhiState)
                fight.Deadline = DateTime.UtcNow.AddMilliseconds(remainingTime);
            session?.Send(new NotifyStateChangedMsg { StateId = stateId, RemainingTime = remainingTime });
        }

        private Session SessionOf(int userId) => _sessions.FirstOrDefault(s => s.UserId == userId);

        /// <summary>
        /// Every chapter's levels in play order.
        /// </summary>
        private List<string> PveLevelNames()
        {
            return (Config.Get("PVEChapters.json") as JArray ?? new JArray()).SelectMany(c => c["LevelNames"].Values<string>()).ToList();
        }
    }
}
