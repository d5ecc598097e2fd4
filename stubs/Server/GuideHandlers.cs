// Stand-in for the game's servers: the guide fight handlers (start it, skip it).
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterGuideHandlers()
        {
            // The guide fight is the player's own fight on a guide map.
            On<StartGuideFightReqMsg>((session, req) =>
            {
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : MapOf(req.MapName)?.Value<string>("GameMode") != "PvpGuide" ? RoomErrorCode.NotFound : 0;
                session.Send(new StartGuideFightRspMsg { ErrorCode = code, MapName = req.MapName });
                if (code == 0)
                    StartFight(req.MapName, new[] { session.UserId });
            });
            // A skipped guide fight ends as the player's win.
            On<SkipGuideFightReqMsg>((session, req) =>
            {
                _fights.TryGetValue(session.UserId, out var fight);
                session.Send(new SkipGuideFightRspMsg { ErrorCode = fight == null || fight.Ended ? FightErrorCode.NotInFight : 0 });
                if (fight != null && !fight.Ended)
                    Settle(fight, fight.ContextOf(session.UserId).Union);
            });
        }
    }
}
