/*
 * Caches star rankings for the ThisWeek and LastWeek periods, following the same scheme as the
 * score ranking cache with its own tables. Start creates a list, an own-entry object and a zero
 * change tag for both periods and registers the handler; requests made before that fail on the tag
 * lookup. Responses refresh the cache only on success with a changed tag and always raise
 * OnGetRanks.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class StarRankManager : Singleton<StarRankManager>
    {
        /// <summary>
        /// The same dictionaries are returned every time, and their list and entry objects are
        /// updated in place, so held references see later refreshes.
        /// </summary>
        public IDictionary<StarRankType, List<StarRank>> TypedRanks => _typedRanks;
        public IDictionary<StarRankType, StarRank> TypedMyRanks => _typedMyRanks;
        public Action<StarRankManager, int, StarRankType> OnGetRanks { get; set; }

        public void Start()
        {
            _typedRanks[StarRankType.ThisWeek] = new List<StarRank>();
            _typedRanks[StarRankType.LastWeek] = new List<StarRank>();
            _typedMyRanks[StarRankType.ThisWeek] = new StarRank();
            _typedMyRanks[StarRankType.LastWeek] = new StarRank();
            _typedChangeTags[StarRankType.ThisWeek] = 0L;
            _typedChangeTags[StarRankType.LastWeek] = 0L;
            NetClientServiceManager.Instance.RegisterHandler<GetStarRanksRspMsg>(HandleGetStarRanksRspMsg);
        }
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetStarRanksRspMsg>();
        }

        /// <summary>
        /// The stored tag lets the server detect a client that is already up to date; a return of
        /// Success only means Send accepted the request.
        /// </summary>
        public int GetRanks(StarRankType type)
        {
            var msg = new GetStarRanksReqMsg
            {
                Type = type,
                ChangeTag = _typedChangeTags[type]
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        private void HandleGetStarRanksRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetStarRanksRspMsg>();
            // For example, starting at tag 0, a successful reply with tag 3 replaces the data; a
            // repeat reply with tag 3, or any error, leaves the cached ranks as they were.
            if(msg.ErrorCode == ErrorCode.Success && _typedChangeTags[msg.Type] != msg.ChangeTag)
            {
                _typedChangeTags[msg.Type] = msg.ChangeTag;
                if(msg.Ranks != null && _typedRanks.TryGetValue(msg.Type, out var ranks))
                {
                    ranks.Clear();
                    ranks.AddRange(msg.Ranks);
                }

                // CopyFrom updates the existing own-rank object instead of replacing it, keeping
                // TypedMyRanks entries the same instances.
                if (msg.MyRank != null && _typedMyRanks.TryGetValue(msg.Type, out var rank))
                {
                    rank.CopyFrom(msg.MyRank);
                }
            }
            // Fired even when nothing changed, so listeners cannot tell from the call alone
            // whether data was replaced.
            OnGetRanks?.Invoke(this, msg.ErrorCode, msg.Type);
        }

        private readonly Dictionary<StarRankType, List<StarRank>> _typedRanks = new Dictionary<StarRankType, List<StarRank>>();
        private readonly Dictionary<StarRankType, StarRank> _typedMyRanks = new Dictionary<StarRankType, StarRank>();
        private readonly Dictionary<StarRankType, long> _typedChangeTags = new Dictionary<StarRankType, long>();
    }
}
