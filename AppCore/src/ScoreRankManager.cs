/*
 * Keeps a client-side cache of score rankings for the ThisWeek, LastWeek and Top periods, each
 * with a list of entries, the player's own entry and a change tag. Start must run first: it
 * creates the per-period entries and registers the response handler, and GetRanks reads the tag by
 * indexer, which throws KeyNotFoundException for a period that was never created. GetRanks only
 * sends the request; results arrive in HandleGetScoreRanksRspMsg, which updates the cache and then
 * raises OnGetRanks.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class ScoreRankManager : Singleton<ScoreRankManager>
    {
        /// <summary>
        /// Exposes the live dictionaries; their list and entry objects stay the same instances
        /// across refreshes, so callers can hold them and see updates.
        /// </summary>
        public IDictionary<ScoreRankType, List<ScoreRank>> TypedRanks => _typedRanks;
        public IDictionary<ScoreRankType, ScoreRank> TypedMyRanks => _typedMyRanks;
        public Action<ScoreRankManager, int, ScoreRankType> OnGetRanks { get; set; }

        public void Start()
        {
            _typedRanks[ScoreRankType.ThisWeek] = new List<ScoreRank>();
            _typedRanks[ScoreRankType.LastWeek] = new List<ScoreRank>();
            _typedRanks[ScoreRankType.Top] = new List<ScoreRank>();
            _typedMyRanks[ScoreRankType.ThisWeek] = new ScoreRank();
            _typedMyRanks[ScoreRankType.LastWeek] = new ScoreRank();
            _typedMyRanks[ScoreRankType.Top] = new ScoreRank();
            _typedChangeTags[ScoreRankType.ThisWeek] = 0L;
            _typedChangeTags[ScoreRankType.LastWeek] = 0L;
            _typedChangeTags[ScoreRankType.Top] = 0L;
            NetClientServiceManager.Instance.RegisterHandler<GetScoreRanksRspMsg>(HandleGetScoreRanksRspMsg);
        }
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetScoreRanksRspMsg>();
        }

        /// <summary>
        /// Sends the stored change tag so the server can tell whether the client already has
        /// current data; Success means only that Send accepted the request, not that ranks arrived.
        /// </summary>
        public int GetRanks(ScoreRankType type)
        {
            var msg = new GetScoreRanksReqMsg
            {
                Type = type,
                ChangeTag = _typedChangeTags[type]
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        private void HandleGetScoreRanksRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetScoreRanksRspMsg>();
            // The cache is replaced only on success with a new tag: if tag 0 was sent and the
            // reply carries tag 7, the data is replaced; a later reply with tag 7 leaves it
            // untouched.
            if (msg.ErrorCode == ErrorCode.Success && _typedChangeTags[msg.Type] != msg.ChangeTag)
            {
                _typedChangeTags[msg.Type] = msg.ChangeTag;
                if (msg.Ranks != null && _typedRanks.TryGetValue(msg.Type, out var ranks))
                {
                    // The list is cleared and refilled in place instead of reassigned, so
                    // references obtained through TypedRanks stay valid.
                    ranks.Clear();
                    ranks.AddRange(msg.Ranks);
                }

                if (msg.MyRank != null && _typedMyRanks.TryGetValue(msg.Type, out var rank))
                {
                    rank.CopyFrom(msg.MyRank);
                }
            }
            // Raised for every response, including errors and unchanged tags, so listeners should
            // re-read TypedRanks rather than assume new data.
            OnGetRanks?.Invoke(this, msg.ErrorCode, msg.Type);
        }

        private readonly Dictionary<ScoreRankType, List<ScoreRank>> _typedRanks = new Dictionary<ScoreRankType, List<ScoreRank>>();
        private readonly Dictionary<ScoreRankType, ScoreRank> _typedMyRanks = new Dictionary<ScoreRankType, ScoreRank>();
        private readonly Dictionary<ScoreRankType, long> _typedChangeTags = new Dictionary<ScoreRankType, long>();
    }
}
