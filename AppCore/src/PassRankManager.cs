/*
 * Caches the pass ranking list and the player's own rank for this week and last week, keyed by
 * PassRankType. GetRanks sends the change tag last stored for that type. The reply handler
 * replaces the cached data only when the reply succeeds and carries a different tag, and it raises
 * OnGetRanks in every case so callers can then read TypedRanks and TypedMyRanks. Start must run
 * before GetRanks, because it seeds both types in all three dictionaries and GetRanks indexes the
 * tag dictionary directly.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class PassRankManager : Singleton<PassRankManager>
    {
        /// <summary>
        /// Exposes the live dictionary; the handler refills the same List objects with Clear and
        /// AddRange, so callers holding a list see updates in place.
        /// </summary>
        public IDictionary<PassRankType, List<PassRank>> TypedRanks
        {
            get
            {
                return _typedRanks;
            }
        }

        /// <summary>
        /// The PassRank objects are updated in place through CopyFrom, so references obtained
        /// earlier stay current.
        /// </summary>
        public IDictionary<PassRankType, PassRank> TypedMyRanks
        {
            get
            {
                return _typedMyRanks;
            }
        }

        public Action<PassRankManager, int, PassRankType> OnGetRanks
        {
            get;
            set;
        }

        public void Start()
        {
            _typedRanks[PassRankType.ThisWeek] = new List<PassRank>();
            _typedRanks[PassRankType.LastWeek] = new List<PassRank>();

            _typedMyRanks[PassRankType.ThisWeek] = new PassRank();
            _typedMyRanks[PassRankType.LastWeek] = new PassRank();

            // A tag of 0 means nothing is cached yet. Example: a first reply with tag 17 fills the
            // cache and stores 17, the next request sends 17, and a reply still tagged 17 leaves
            // the cache as it is.
            _typedChangeTags[PassRankType.ThisWeek] = 0;
            _typedChangeTags[PassRankType.LastWeek] = 0;

            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetPassRanksRspMsg>(HandleGetPassRanksRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetPassRanksRspMsg>();
        }

        public int GetRanks(PassRankType type)
        {
            GetPassRanksReqMsg msg = new GetPassRanksReqMsg();
            msg.Type = type;
            msg.ChangeTag = _typedChangeTags[type];

            if (!Singleton<NetClientServiceManager>.Instance.Send<GetPassRanksReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        private void HandleGetPassRanksRspMsg(INetClientService service, NetPackage package)
        {
            GetPassRanksRspMsg msg = package.GetMessage<GetPassRanksRspMsg>();

            // 数据已发生变化
            if (msg.ErrorCode == ErrorCode.Success && _typedChangeTags[msg.Type] != msg.ChangeTag)
            {
                // The tag is stored even if Ranks or MyRank is null in the reply, so the next
                // request reports this version.
                _typedChangeTags[msg.Type] = msg.ChangeTag;

                // 缓存排行榜
                if (msg.Ranks != null && _typedRanks.TryGetValue(msg.Type, out var ranks))
                {
                    ranks.Clear();
                    ranks.AddRange(msg.Ranks);
                }

                // 缓存自己的排名
                if (msg.MyRank != null && _typedMyRanks.TryGetValue(msg.Type, out var myRank))
                {
                    myRank.CopyFrom(msg.MyRank);
                }
            }

            // Raised for failures and unchanged tags too; the error code tells callers whether the
            // request worked, and an unchanged tag means the cached data is still current.
            OnGetRanks?.Invoke(this, msg.ErrorCode, msg.Type);
        }

        private readonly Dictionary<PassRankType, List<PassRank>> _typedRanks = new Dictionary<PassRankType, List<PassRank>>();
        private readonly Dictionary<PassRankType, PassRank> _typedMyRanks = new Dictionary<PassRankType, PassRank>();
        /// <summary>
        /// Last change tag received per rank type, sent back with each request.
        /// </summary>
        private readonly Dictionary<PassRankType, long> _typedChangeTags = new Dictionary<PassRankType, long>();
    }
}
