// Stand-in for the game's servers: the fight of a room, from its start to the players' quit.
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Interface;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>
        /// Each player's fight (the same object for all its players).
        /// </summary>
        private readonly Dictionary<int, Fight> _fights = new Dictionary<int, Fight>();

        /// <summary>
        /// Every fight by its id, for its replay.
        /// </summary>
        private readonly Dictionary<long, Fight> _replays = new Dictionary<long, Fight>();

        private long _lastFightId;

        /// <summary>
        /// How long a reshuffled board takes no move.
        /// </summary>
        private const long ChongLieJinShouDurationMs = 3000;

        private void RegisterFightHandlers()
        {
            FightMembersOf = userId => _fights.TryGetValue(userId, out var fight) ? fight.UserIds.ToList() : null;
            // The client reports ready once its fight view listens: it is sent the fight's state.
            On<ReportReadyMsg>((session, req) =>
            {
                if (!_fights.TryGetValue(session.UserId, out var fight))
                    return;
                if (fight.IsLastStand)
                {
                    session.Send(new LastStandModeRestoreSyncDataMsg
                    {
                        Data = new LastStandModeRestoreFightSyncData
                        {
                            StateId = fight.Data.StateId,
                            RemainingTime = fight.Data.RemainingTime,
                            LineGridName = fight.Data.LineGridName,
                            LineGrids = fight.Data.LineGrids,
                            Contexts = fight.Data.Contexts.Cast<LastStandModeFightContext>().ToList(),
                        },
                    });
                }
                else
                {
                    session.Send(new PVPRestoreSyncDataMsg { Data = fight.Data });
                }
            });
            // Standby once the board is up: the battle begins.
            On<ReportStandbyMsg>((session, req) =>
            {
                if (_fights.TryGetValue(session.UserId, out var fight) && fight.Data.StateId == PVPFightStateId.WaitClientReportStandbyState)
                {
                    fight.Data.StateId = PVPFightStateId.RelaxedBattlingState;
                    SendToFight(fight, new NotifyStateChangedMsg { StateId = fight.Data.StateId, RemainingTime = fight.Data.RemainingTime });
                }
            });
            // Back in the game, a player returns to the fight he has not left while it runs.
            On<ReturnFightReqMsg>((session, req) =>
            {
                _fights.TryGetValue(session.UserId, out var fight);
                var running = fight != null && !fight.Ended;
                session.Send(new ReturnFightRspMsg { ErrorCode = running ? 0 : FightErrorCode.NotInFight, MapName = running ? fight.MapName : null });
            });
            // A board left with no pair that links is reshuffled, and its players' moves wait for the reshuffle.
            On<ReportStalemateMsg>((session, req) =>
            {
                if (!_fights.TryGetValue(session.UserId, out var fight) || !fight.Battling || !fight.Data.LineGrids.TryGetValue(req.Union, out var grid) || !grid.IsStalemate())
                    return;
                Reshuffle(fight, grid);
                SendToFight(fight, new NotifyStalemateChongLieMsg { Union = req.Union, ChongLieJinShouDurationMs = ChongLieJinShouDurationMs });
            });
            On<GetFightReplayDataReqMsg>((session, req) =>
            {
                var found = _replays.TryGetValue(req.FightId, out var fight);
                session.Send(new GetFightReplayDataRspMsg
                {
                    ErrorCode = found ? 0 : FightErrorCode.ReplayNotFound,
                    FightId = req.FightId,
                    Data = found ? MessagePackSerializer.Serialize(fight.Replay) : null,
                });
            });
            // A last stand's player picks whom his attacks go to; every player is told.
            On<LastStandChangeAttackModeReqMsg>((session, req) =>
            {
                _fights.TryGetValue(session.UserId, out var fight);
                var context = fight?.ContextOf(session.UserId) as LastStandModeFightContext;
                session.Send(new LastStandChangeAttackModeRspMsg { ErrorCode = context != null ? 0 : FightErrorCode.NotInFight, AttackMode = req.AttackMode });
                if (context == null)
                    return;
                context.AttackMode = req.AttackMode;
                SendToFight(fight, new NotifyLastStandAttackModeChangedMsg { UserId = session.UserId, AttackMode = req.AttackMode });
                Retarget(fight, context);
            });
            On<ConnectLineCellReqMsg>(HandleConnectLineCell);
            On<FireSkillToCellsReqMsg>(HandleFireSkillToCells);
            On<FireSkillToCellReqMsg>(HandleFireSkillToCell);
            On<FireSkillToPlayerReqMsg>(HandleFireSkillToPlayer);
            On<FireSkillReqMsg>(HandleFireSkill);
            On<QuitFightReqMsg>((session, req) =>
            {
                _fights.TryGetValue(session.UserId, out var fight);
                session.Send(new QuitFightRspMsg { ErrorCode = fight != null ? 0 : FightErrorCode.NotInFight, MapName = fight?.MapName });
                session.Send(new NotifyQuitFightMsg { MapName = fight?.MapName });
                if (fight == null)
                    return;
                _fights.Remove(session.UserId);
                fight.UserIds.Remove(session.UserId);
                if (fight.Ended)
                    return;
                // A player who leaves a running fight escapes it; the last union left wins.
                fight.Escaped.Add(session.UserId);
                // A last stand's player who leaves is out, beaten by no one.
                if (fight.ContextOf(session.UserId) is LastStandModeFightContext outPlayer)
                {
                    outPlayer.Out = true;
                    SendToFight(fight, new NotifyPlayerOutMsg { UserId = session.UserId, CompleteTime = DateTime.UtcNow, Attackers = new List<int>() });
                    // Whoever targeted him targets anew.
                    foreach (var attacker in fight.Data.Contexts.Cast<LastStandModeFightContext>().Where(c => !c.Out && c.AttackTargetsUnion.Contains(outPlayer.Union)).ToList())
                        Retarget(fight, attacker);
                }
                var unions = fight.Data.Contexts.Where(c => !fight.Escaped.Contains(c.UserId)).Select(c => c.Union).Distinct().ToList();
                if (unions.Count <= 1)
                    Settle(fight, unions.Count == 1 ? unions[0] : -1);
            });
        }

        /// <summary>
        /// Test hook: starts the fight of these players on the map, as a room's start does.
        /// </summary>
        public void StartFight(string mapName, params int[] userIds)
        {
            lock (_lock)
                StartFight(mapName, (IList<int>)userIds);
        }

        /// <summary>
        /// Test hook: the cell of the player's board may no longer be chosen on the server, and no one is told (the
        /// player's connection of it is refused).
        /// </summary>
        public void ForbidCell(int userId, long cellId)
        {
            lock (_lock)
                _fights[userId].Data.LineGrids[_fights[userId].ContextOf(userId).Union].GetCell(cellId).ForbidChosen = true;
        }

        /// <summary>
        /// Test hook: the player's fight has run this much longer (the hunt is enabled once it has run long enough).
        /// </summary>
        public void AdvanceFightClock(int userId, TimeSpan by)
        {
            lock (_lock)
            {
                _fights[userId].StartTime -= by;
                CheckHunt(_fights[userId]);
            }
        }

        /// <summary>
        /// A last stand's hunt is enabled for everyone once the fight has run the map's EnableHuntTimeSeconds.
        /// </summary>
        private void CheckHunt(Fight fight)
        {
            var contexts = fight.Data.Contexts.Cast<LastStandModeFightContext>().ToList();
            if (!fight.Battling || contexts[0].HuntEnabled || DateTime.UtcNow - fight.StartTime < TimeSpan.FromSeconds(fight.Map.Value<int>("EnableHuntTimeSeconds")))
                return;
            contexts.ForEach(c => c.HuntEnabled = true);
            SendToFight(fight, new NotifyEnableHuntMsg());
        }

        /// <summary>
        /// A last stand player's attack targets by his attack mode: at random, one union still in other than his own.
        /// How the other modes choose is not in the client's code: they target no one.
        /// </summary>
        private static List<int> TargetsOf(Fight fight, LastStandModeFightContext attacker)
        {
            var others = fight.Data.Contexts.Cast<LastStandModeFightContext>().Where(c => !c.Out && c.Union != attacker.Union).Select(c => c.Union).Distinct().ToList();
            return attacker.AttackMode == LastStandAttackMode.Random && others.Count > 0 ? new List<int> { others[new Random().Next(others.Count)] } : new List<int>();
        }

        private void Retarget(Fight fight, LastStandModeFightContext attacker)
        {
            attacker.AttackTargetsUnion = TargetsOf(fight, attacker);
            SendToFight(fight, new NotifyLastStandAttackTargetsChangedMsg { UserId = attacker.UserId, AttackTargetUnions = attacker.AttackTargetsUnion });
        }

        /// <summary>
        /// A last stand player's connection counts in his combo (connections each within the map's
        /// ComboCountDownSecond of the last): at LastStandFirstAttackCombo, and every LastStandAttackComboInterval more,
        /// he launches an attack at his targets.
        /// </summary>
        private void LastStandConnected(Fight fight, LastStandModeFightContext attacker)
        {
            var now = DateTime.UtcNow;
            attacker.ComboCount = now <= attacker.ComboDeadline ? attacker.ComboCount + 1 : 1;
            attacker.ComboDeadline = now.AddSeconds(fight.Map.Value<int>("ComboCountDownSecond"));
            var first = fight.Map.Value<int>("LastStandFirstAttackCombo");
            if (attacker.ComboCount >= first && (attacker.ComboCount - first) % fight.Map.Value<int>("LastStandAttackComboInterval") == 0 && attacker.AttackTargetsUnion.Count > 0)
                SendToFight(fight, new NotifyLastStandLaunchAttackMsg { UserId = attacker.UserId, AttackTargetUnions = attacker.AttackTargetsUnion });
            CheckHunt(fight);
        }

        /// <summary>
        /// Starts the fight of these players on the map's first grid, one union each (a team each on a team map).
        /// </summary>
        private void StartFight(string mapName, IList<int> userIds)
        {
            var map = MapOf(mapName);
            var gridName = map["LineGridFile"][0].ToString();
            var fight = new Fight
            {
                Id = ++_lastFightId,
                MapName = mapName,
                Map = map,
                StartTime = DateTime.UtcNow,
                Data = new PVPRestoreFightSyncData
                {
                    StateId = PVPFightStateId.WaitClientReportStandbyState,
                    RemainingTime = map.Value<long>("SecondsLimit") * 1000,
                    LineGridName = gridName,
                    LineGrids = new SortedList<int, LineGrid>(),
                    Contexts = new List<PVPFightContext>(),
                },
            };
            // Unions count from 1, as the fight views' team marks do; a team map's players fill its scheme's teams in
            // turn, a team sharing one board.
            var perTeam = map.Value<bool>("IsTeamMode") ? SchemeOf(map.Value<string>("RoomScheme"))?.Value<int>("MemberCountPerTeam") ?? 1 : 1;
            for (var i = 0; i < userIds.Count; i++)
            {
                var union = i / perTeam + 1;
                if (!fight.Data.LineGrids.ContainsKey(union))
                {
                    var grid = LineGrid.Create();
                    grid.Init(Config.Get(gridName + ".json").ToObject<LineGridConfig>(), new SyncIds(_state));
                    Deal(grid, map);
                    fight.Data.LineGrids.Add(union, grid);
                }
                // A last stand's player starts attacking at random, no one defeated yet.
                var context = fight.IsLastStand
                    ? new LastStandModeFightContext { AttackMode = LastStandAttackMode.Random, AttackTargetsUnion = new List<int>(), DefeatedUnionsId = new List<int>() }
                    : new PVPFightContext();
                context.SyncId = _state.NewSyncId();
                context.UserId = userIds[i];
                context.Union = union;
                context.Nickname = _state.FindPlayer(userIds[i])?.NickName;
                context.PropsSkillsStatus = new LongKeySyncDictionary<PropsSkillStatus>();
                fight.Data.Contexts.Add(context);
                // A props map gives each player its additional and assist skills, to be fired once.
                if (map.Value<bool>("IsPropsMode"))
                {
                    foreach (var defineName in map["AdditionalSkills"].ToObject<string[]>().Concat(map["AssistSkills"].ToObject<string[]>()))
                    {
                        var skill = new PropsSkillStatus { SyncId = _state.NewSyncId(), UserId = userIds[i], DefineName = defineName, MaxCanFireCount = 1 };
                        context.PropsSkillsStatus.Add(skill.SyncId, skill);
                    }
                }
            }
            if (fight.IsLastStand)
                foreach (var context in fight.Data.Contexts.Cast<LastStandModeFightContext>())
                    context.AttackTargetsUnion = TargetsOf(fight, context);
            // The replay starts from a copy of the boards and players as they are now.
            fight.Record(new ReplayRecord
            {
                RecordType = ReplayRecordType.PlayerEnterGame,
                LineGrids = MessagePackSerializer.Deserialize<SortedList<int, LineGrid>>(MessagePackSerializer.Serialize(fight.Data.LineGrids)),
                PVPFightContexts = MessagePackSerializer.Deserialize<List<PVPFightContext>>(MessagePackSerializer.Serialize(fight.Data.Contexts)),
            });
            _replays[fight.Id] = fight;
            foreach (var userId in userIds)
            {
                _fights[userId] = fight;
                fight.UserIds.Add(userId);
                SendTo(userId, new NotifyStartFightMsg { MapName = mapName });
            }
        }

        /// <summary>
        /// Sets each cell as its define says and deals the map's cards to the cells that connect, two of a card,
        /// in a random order.
        /// </summary>
        private void Deal(LineGrid grid, JObject map)
        {
            var defines = Config.Get("LineCellDefines.json");
            var cards = map["LineCards"].ToObject<string[]>();
            var dealt = new List<ILineCell>();
            foreach (ILineCell cell in (IEnumerable<ILineCell>)grid)
            {
                var define = defines[cell.DefineName].ToObject<LineCellDefine>();
                cell.MaxHP = define.MaxHP;
                cell.HP = define.InitialHP;
                cell.CellConnectMethod = define.ConnectMethod;
                cell.IsReservedPos = define.ReservedPosition;
                cell.State = define.InitialState;
                if (define.ConnectMethod != LineCellConnectMethod.None && cell.IsDestroyable)
                    dealt.Add(cell);
            }
            var random = new Random();
            dealt = dealt.OrderBy(c => random.Next()).ToList();
            for (var i = 0; i < dealt.Count; i++)
                dealt[i].CardDefineName = cards[i / 2 % cards.Length];
        }

        /// <summary>
        /// A connection on the player's own board, judged by the line-grid rules: a pair linked with at most two
        /// turns. Both cells take a hit, every player of the fight is told, and a cleared board wins the fight.
        /// </summary>
        private void HandleConnectLineCell(Session session, ConnectLineCellReqMsg req)
        {
            _fights.TryGetValue(session.UserId, out var fight);
            var context = fight?.ContextOf(session.UserId);
            ILineGrid grid = context != null ? fight.Data.LineGrids[context.Union] : null;
            var start = grid?.GetCell(req.StartCellId);
            var end = grid?.GetCell(req.EndCellId);
            var path = new List<LinePoint>();
            var code = fight == null || !fight.Battling ? FightErrorCode.NotInFight
                : start == null || end == null || !start.Choosable || !end.Choosable ? FightErrorCode.CellNotChoosable
                : !LinkChecker.Check(grid, start.LinePoint, end.LinePoint, path) ? FightErrorCode.CannotConnect : 0;
            session.Send(new ConnectLineCellRspMsg { ErrorCode = code, StartCellId = req.StartCellId, EndCellId = req.EndCellId });
            if (code != 0)
                return;

            start.Injure();
            end.Injure();
            grid.ConnectLineCells(session.UserId, start, end);
            CellsHit(fight, context, new[] { start, end });
            SendToFight(fight, new NotifyConnectLineCellMsg { OperatorId = session.UserId, Union = context.Union, Path = path, StartCellId = start.Id, EndCellId = end.Id });
            fight.Record(new ReplayRecord
            {
                RecordType = ReplayRecordType.ConnectLineCell,
                ConnectLineCellRecord = new ConnectCellRecord { OperatorId = session.UserId, Union = context.Union, Path = path, StartCellId = start.Id, EndCellId = end.Id },
            });
            if (context is LastStandModeFightContext attacker)
                LastStandConnected(fight, attacker);
            if (grid.DestroyableCellsCount == 0)
                BoardCleared(fight, context);
        }

        /// <summary>
        /// A skill fired at no target (the compass shows its player a pair that links): every player is told.
        /// </summary>
        private void HandleFireSkill(Session session, FireSkillReqMsg req)
        {
            var (fight, skill, code) = SkillOf(session, req.SkillEntityId);
            session.Send(new FireSkillRspMsg { ErrorCode = code, SkillEntityId = req.SkillEntityId });
            if (code != 0)
                return;
            SkillFired(fight, skill);
            // The reshuffle skill reshuffles its player's board by the line-grid rules, as a stalemate does.
            if (SkillDefineOf(skill).Value<string>("EntityType") == "ChongLieSkill")
                Reshuffle(fight, fight.Data.LineGrids[fight.ContextOf(session.UserId).Union]);
            SendToFight(fight, new NotifyFireSkillMsg { SkillEntityId = skill.SyncId, Cells = new List<long>() });
        }

        /// <summary>
        /// Reshuffles the board's cells; every player is told where they went.
        /// </summary>
        private void Reshuffle(Fight fight, LineGrid grid)
        {
            var exchanges = new List<LineCellPositionExchangeInfo>();
            Action<ILineGrid, List<LineCellPositionExchangeInfo>> onExchange = (g, infos) => exchanges.AddRange(infos);
            grid.OnCellsExchangePos += onExchange;
            grid.ChongLiePVP();
            grid.OnCellsExchangePos -= onExchange;
            SendToFight(fight, new NotifyGridBatchCellPosExchangeMsg { LineGridId = grid.Id, BatchExchange = exchanges });
        }

        /// <summary>
        /// The player's fight and skill, and whether he may fire it now.
        /// </summary>
        private (Fight, PropsSkillStatus, int) SkillOf(Session session, long skillEntityId)
        {
            _fights.TryGetValue(session.UserId, out var fight);
            PropsSkillStatus skill = null;
            fight?.ContextOf(session.UserId)?.PropsSkillsStatus.TryGetValue(skillEntityId, out skill);
            var code = fight == null || !fight.Battling ? FightErrorCode.NotInFight
                : skill == null || skill.FiredCount >= skill.MaxCanFireCount ? FightErrorCode.SkillUsedUp : 0;
            return (fight, skill, code);
        }

        private void SkillFired(Fight fight, PropsSkillStatus skill)
        {
            skill.FiredCount++;
            SendToFight(fight, new ClientSyncUpdateMsg { SyncId = skill.SyncId, PropertyName = nameof(PropsSkillStatus.FiredCount), Value = skill.FiredCount, Index = -1 });
        }

        /// <summary>
        /// A skill fired at pairs of the player's own cells: an attack's (the bomb) are destroyed, an assist's (the
        /// compass needle) only shown to every player.
        /// </summary>
        private void HandleFireSkillToCells(Session session, FireSkillToCellsReqMsg req)
        {
            var (fight, skill, code) = SkillOf(session, req.SkillEntityId);
            var context = fight?.ContextOf(session.UserId);
            ILineGrid grid = context != null ? fight.Data.LineGrids[context.Union] : null;
            var cells = req.CellsId?.SelectMany(pair => new[] { grid?.GetCell(pair.StartCellId), grid?.GetCell(pair.EndCellId) }).ToList();
            if (code == 0 && (cells == null || cells.Count == 0 || cells.Any(c => c == null || !c.CanBeAttacked)))
                code = FightErrorCode.CellNotChoosable;
            session.Send(new FireSkillRspMsg { ErrorCode = code, SkillEntityId = req.SkillEntityId });
            if (code != 0)
                return;

            SkillFired(fight, skill);
            var notify = new NotifyFireSkillToCellsMsg { SkillEntityId = skill.SyncId, Cells = cells.Select(c => c.Id).ToList() };
            if (SkillDefineOf(skill).Value<string>("Category") == nameof(LastStandSkillCategory.Assist))
                SendToFight(fight, notify);
            else
                DestroyCells(fight, context, grid, cells, () => SendToFight(fight, notify));
        }

        /// <summary>
        /// A skill fired at one of the player's own cells (the hammer, the cross cannon, the dynamite, the magic
        /// stick): the cell and the partners the line-grid rules find for it, as many pairs as the skill's define
        /// says, are destroyed.
        /// </summary>
        private void HandleFireSkillToCell(Session session, FireSkillToCellReqMsg req)
        {
            var (fight, skill, code) = SkillOf(session, req.SkillEntityId);
            var context = fight?.ContextOf(session.UserId);
            ILineGrid grid = context != null ? fight.Data.LineGrids[context.Union] : null;
            var target = grid?.GetCell(req.CellId);
            var pairs = new List<LineCellPair>();
            if (code == 0 && (target == null || !target.CanBeAttacked
                || !grid.RandomTargetDestroyableCellPair(target, pairs, SkillDefineOf(skill).Value<int>("CellPairCount"))))
                code = FightErrorCode.CellNotChoosable;
            session.Send(new FireSkillRspMsg { ErrorCode = code, SkillEntityId = req.SkillEntityId });
            if (code != 0)
                return;

            SkillFired(fight, skill);
            var cells = pairs.SelectMany(p => new[] { p.StartCell, p.EndCell }).ToList();
            DestroyCells(fight, context, grid, cells, () => SendToFight(fight, new NotifyFireSkillToCellMsg { SkillEntityId = skill.SyncId, CellId = req.CellId, Cells = cells.Select(c => c.Id).ToList() }));
        }

        /// <summary>
        /// A skill fired at a player of the fight (freeze, blindfold, obstacle): every player is told, each client
        /// showing its effect on the target (freeze and blindfold: a status for the define's duration).
        /// </summary>
        private void HandleFireSkillToPlayer(Session session, FireSkillToPlayerReqMsg req)
        {
            var (fight, skill, code) = SkillOf(session, req.SkillEntityId);
            if (code == 0 && fight.ContextOf(req.TargetUserId) == null)
                code = FightErrorCode.NotInFight;
            session.Send(new FireSkillRspMsg { ErrorCode = code, SkillEntityId = req.SkillEntityId });
            if (code != 0)
                return;
            SkillFired(fight, skill);
            SendToFight(fight, new NotifyFireSkillToPlayerMsg { SkillEntityId = skill.SyncId, TargetUserId = req.TargetUserId, Cells = new List<long>() });
        }

        private JObject SkillDefineOf(PropsSkillStatus skill) => (JObject)Config.Get("PropsSkillDefines.json")[skill.DefineName];

        /// <summary>
        /// Destroys the player's cells, tells the fight's players (notify: the skill's own notice) and records it;
        /// a cleared board wins.
        /// </summary>
        private void DestroyCells(Fight fight, PVPFightContext context, ILineGrid grid, IList<ILineCell> cells, Action notify)
        {
            foreach (var cell in cells)
                cell.Injure(cell.HP, true);
            CellsHit(fight, context, cells);
            notify();
            foreach (var cell in cells)
                fight.Record(new ReplayRecord { RecordType = ReplayRecordType.CellDestroyed, GridCellDestroyedInfo = new GridCellDestroyedRecord { LineGridId = grid.Id, DestroyedCellId = cell.Id } });
            if (grid.DestroyableCellsCount == 0)
                BoardCleared(fight, context);
        }

        /// <summary>
        /// Tells the fight's players the cells' new HP and state and what the player has erased.
        /// </summary>
        private void CellsHit(Fight fight, PVPFightContext context, IList<ILineCell> cells)
        {
            foreach (var cell in cells)
            {
                SendToFight(fight, new ClientSyncUpdateMsg { SyncId = cell.Id, PropertyName = nameof(ILineCell.HP), Value = cell.HP, Index = -1 });
                SendToFight(fight, new ClientSyncUpdateMsg { SyncId = cell.Id, PropertyName = nameof(ILineCell.State), Value = (int)cell.State, Index = -1 });
            }
            context.ErasedCellsCount += cells.Count(c => c.IsEmpty);
            SendToFight(fight, new ClientSyncUpdateMsg { SyncId = context.SyncId, PropertyName = nameof(PVPFightContext.ErasedCellsCount), Value = context.ErasedCellsCount, Index = -1 });
        }

        /// <summary>
        /// Ends the battle for everyone: the union that won (-1: none), each player's result in the settle notice of
        /// the map's mode. The players stay in the fight until they quit it.
        /// </summary>
        /// <summary>
        /// A props fight ends with the first board cleared. A race (no props) settles each player who clears his board
        /// (the first one wins), who may watch the others, and ends when no board is left to clear.
        /// </summary>
        private void BoardCleared(Fight fight, PVPFightContext context)
        {
            if (fight.Map.Value<bool>("IsPropsMode"))
            {
                Settle(fight, context.Union);
                return;
            }
            fight.ClearedUnions.Add(context.Union);
            context.CompletedBattle = true;
            SendToFight(fight, new ClientSyncUpdateMsg { SyncId = context.SyncId, PropertyName = nameof(PVPFightContext.CompletedBattle), Value = true, Index = -1 });
            if (fight.Data.Contexts.All(c => fight.ClearedUnions.Contains(c.Union) || fight.Escaped.Contains(c.UserId)))
                Settle(fight, fight.ClearedUnions[0]);
            else
                SendSettle(fight, fight.ClearedUnions[0], context.UserId);
        }

        private void Settle(Fight fight, int winnerUnion)
        {
            fight.Data.StateId = PVPFightStateId.BattleSettleState;
            foreach (var context in fight.Data.Contexts)
            {
                context.CompletedBattle = context.CompletedBattle || context.Union == winnerUnion;
                context.BattleEnded = true;
                SendToFight(fight, new ClientSyncUpdateMsg { SyncId = context.SyncId, PropertyName = nameof(PVPFightContext.CompletedBattle), Value = context.CompletedBattle, Index = -1 });
                SendToFight(fight, new ClientSyncUpdateMsg { SyncId = context.SyncId, PropertyName = nameof(PVPFightContext.BattleEnded), Value = true, Index = -1 });
            }
            SendToFight(fight, new NotifyStateChangedMsg { StateId = fight.Data.StateId });
            fight.Record(new ReplayRecord { RecordType = ReplayRecordType.BattleOver });
            if (!fight.IsLastStand)
            {
                SendSettle(fight, winnerUnion, 0);
                return;
            }
            // A last stand settles each player with his own result, the fight's replay included.
            var replay = MessagePackSerializer.Serialize(fight.Replay);
            foreach (var context in fight.Data.Contexts.Cast<LastStandModeFightContext>())
            {
                var won = context.Union == winnerUnion;
                SendTo(context.UserId, new NotifyLastStandSettleMsg
                {
                    FightId = fight.Id, UserId = context.UserId, Ranking = won ? 1 : 2, IsWin = won,
                    RankScore = won ? fight.Map.Value<int>("WinnerExp") : -fight.Map.Value<int>("LoserExp"),
                    EraseScore = context.ErasedCellsCount, EraseCellCount = context.ErasedCellsCount, MaxCombo = context.MaxComboCount,
                    DivisionExp = _state.FindPlayer(context.UserId)?.DivisionExp ?? 0, DefeatedUnionsId = context.DefeatedUnionsId,
                    ReplayData = replay, PlayerInfo = InfoOf(context.UserId),
                });
            }
        }

        /// <summary>
        /// The settle notice of the map's mode, for one player (targetUserId) or, with 0, for all at the battle's end.
        /// </summary>
        private void SendSettle(Fight fight, int winnerUnion, int targetUserId)
        {
            var spent = DateTime.UtcNow - fight.StartTime;
            var ended = fight.Ended;

            var results = fight.Data.Contexts.Select(c =>
            {
                var grid = fight.Data.LineGrids[c.Union];
                return new RoomModeSettleInfo
                {
                    UserId = c.UserId,
                    Union = c.Union,
                    UnionErasedCellsCount = grid.DestroyedCellsCount,
                    PersonalErasedCellsCount = c.ErasedCellsCount,
                    ValidCellsMaxCount = grid.DestroyableCellsMaxCount,
                    MaxComboCount = c.MaxComboCount,
                    Score = c.ErasedCellsCount,
                    Ranking = c.Union == winnerUnion ? 1 : 2,
                    CompletedBattle = c.CompletedBattle,
                    SpentTime = spent,
                    Escaped = fight.Escaped.Contains(c.UserId),
                    UnerasedAllCells = grid.DestroyableCellsCount == 0,
                    PlayerInfo = InfoOf(c.UserId),
                };
            }).ToList();
            // The modes' result rows have the same fields (the competition's adds the division).
            List<T> Rows<T>() => results.Select(r => JObject.FromObject(r).ToObject<T>()).ToList();
            switch (fight.Map.Value<string>("GameMode"))
            {
                case "Fun":
                    SendToFight(fight, new NotifyFunModeSettleMsg
                    {
                        WinnerUnion = winnerUnion, SpentTime = spent, FightId = fight.Id, MapName = fight.MapName, BattleEnded = ended, TargetUserId = targetUserId, Results = Rows<FunModeSettleInfo>(),
                    });
                    break;
                case "Competition":
                    var rows = Rows<CompetitionModeSettleInfo>().Select(r =>
                    {
                        // A ranked fight's score is the division exp it wins or loses.
                        r.DivisionExp = _state.FindPlayer(r.UserId)?.DivisionExp ?? 0;
                        r.Score = r.Union == winnerUnion ? fight.Map.Value<int>("WinnerExp") : -fight.Map.Value<int>("LoserExp");
                        return r;
                    }).ToList();
                    SendToFight(fight, new NotifyCompetitionModeSettleMsg
                    {
                        WinnerUnion = winnerUnion, SpentTime = spent, FightId = fight.Id, MapName = fight.MapName, BattleEnded = ended, TargetUserId = targetUserId, Results = rows,
                    });
                    break;
                case "PvpGuide":
                    SendToFight(fight, new NotifyGuideFightSettleMsg
                    {
                        WinnerUnion = winnerUnion, SpentTime = spent, FightId = fight.Id, MapName = fight.MapName, BattleEnded = true,
                    });
                    // A guide fight has no result view to quit it from: its player leaves with the settle.
                    foreach (var userId in fight.UserIds)
                    {
                        _fights.Remove(userId);
                        SendTo(userId, new NotifyQuitFightMsg { MapName = fight.MapName });
                    }
                    fight.UserIds.Clear();
                    break;
                default:
                    SendToFight(fight, new NotifyRoomModeSettleMsg
                    {
                        WinnerUnion = winnerUnion, SpentTime = spent, FightId = fight.Id, MapName = fight.MapName, BattleEnded = ended, TargetUserId = targetUserId, Results = results,
                    });
                    break;
            }
        }

        private void SendToFight<T>(Fight fight, T message) where T : struct
        {
            foreach (var userId in fight.UserIds)
                SendTo(userId, message);
        }

        /// <summary>
        /// Sync ids for a grid and its cells, apart from every other sync object's.
        /// </summary>
        private class SyncIds : IUniqueIdGenerator
        {
            private readonly ServerState _state;

            public SyncIds(ServerState state) => _state = state;

            public long GetId(long seed) => _state.NewSyncId();
        }
    }
}
