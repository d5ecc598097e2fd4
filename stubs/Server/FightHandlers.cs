// Stand-in for the game's servers: the fight of a room, from its start to the players' quit.
using System.Collections.Generic;
using System.Linq;
using Models;
using Common;
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>
        /// Each player's fight: its map and its sync data (the same object for all its players).
        /// </summary>
        private readonly Dictionary<int, PVPRestoreFightSyncData> _fights = new Dictionary<int, PVPRestoreFightSyncData>();

        private void RegisterFightHandlers()
        {
            // The client reports ready once its fight view listens: it is sent the fight's state.
            On<ReportReadyMsg>((session, req) =>
            {
                if (_fights.TryGetValue(session.UserId, out var data))
                    session.Send(new PVPRestoreSyncDataMsg { Data = data });
            });
            // Standby once the board is up: the battle begins.
            On<ReportStandbyMsg>((session, req) =>
            {
                if (_fights.TryGetValue(session.UserId, out var data) && data.StateId != PVPFightStateId.RelaxedBattlingState)
                {
                    data.StateId = PVPFightStateId.RelaxedBattlingState;
                    foreach (var context in data.Contexts)
                        SendTo(context.UserId, new NotifyStateChangedMsg { StateId = data.StateId, RemainingTime = data.RemainingTime });
                }
            });
            On<QuitFightReqMsg>((session, req) =>
            {
                session.Send(new QuitFightRspMsg { ErrorCode = _fights.Remove(session.UserId) ? 0 : 1 });
                session.Send(new NotifyQuitFightMsg());
            });
        }

        /// <summary>
        /// Starts the fight of these players on the map's first grid, one union each.
        /// </summary>
        private void StartFight(string mapName, IList<int> userIds)
        {
            var gridName = MapOf(mapName)["LineGridFile"][0].ToString();
            var data = new PVPRestoreFightSyncData
            {
                StateId = PVPFightStateId.WaitClientReportStandbyState,
                RemainingTime = MapOf(mapName).Value<long>("SecondsLimit") * 1000,
                LineGridName = gridName,
                LineGrids = new SortedList<int, LineGrid>(),
                Contexts = new List<PVPFightContext>(),
            };
            for (var union = 0; union < userIds.Count; union++)
            {
                var grid = LineGrid.Create();
                grid.Init(Config.Get(gridName + ".json").ToObject<LineGridConfig>(), new UnionIds { First = (union + 1) * 1000 });
                data.LineGrids.Add(union, grid);
                data.Contexts.Add(new PVPFightContext { UserId = userIds[union], Union = union, Nickname = _state.FindPlayer(userIds[union])?.NickName, PropsSkillsStatus = new LongKeySyncDictionary<PropsSkillStatus>() });
            }
            foreach (var userId in userIds)
            {
                _fights[userId] = data;
                SendTo(userId, new NotifyStartFightMsg { MapName = mapName });
            }
        }

        /// <summary>
        /// Ids of one union's grid and cells, apart from the other unions'.
        /// </summary>
        private class UnionIds : IUniqueIdGenerator
        {
            public long First;

            public long GetId(long seed) => First + seed + 1;
        }
    }
}
