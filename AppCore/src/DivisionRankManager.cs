/*
 * Keeps a cache of rank lists and the player's own rank for each DivisionRankType and refreshes it
 * from the server. Start seeds ThisSeason, LastSeason and Top with empty entries and a change tag
 * of 0, then registers the reply handler. GetRanks sends the stored tag. The handler replaces the
 * cache only on a successful reply whose tag differs, then raises OnGetRanks so listeners can read
 * TypedRanks and TypedMyRanks. The exposed dictionaries are the live cache objects, and their
 * entries are updated in place.
 */
using System;
using System.Collections.Generic;
using Common;
using Network;
using Models;
using Models.Msgs;

namespace AppCore
{
    /// <summary>
    /// 段位排名管理器
    /// </summary>
    public class DivisionRankManager : Singleton<DivisionRankManager>
    {
        /// <summary>
        /// 类型排名集合
        /// </summary>
        public IDictionary<DivisionRankType, List<DivisionRank>> TypedRanks { get { return _typedRanks; } }

        /// <summary>
        /// 类型我的排名集合
        /// </summary>
        public IDictionary<DivisionRankType, DivisionRank> TypedMyRanks { get { return _typedMyRanks; } }

        /// <summary>
        /// 当获取排名完成时的回调
        /// (段位排名管理器, 错误码, 类型)
        /// </summary>
        public Action<DivisionRankManager, int, DivisionRankType> OnGetRanks { get; set; }

        /// <summary>
        /// 启动时的处理
        /// </summary>
        public void Start()
        {
            // Only these three types are seeded; GetRanks indexes _typedChangeTags directly, so
            // asking for an unseeded type throws KeyNotFoundException.
            _typedRanks[DivisionRankType.ThisSeason] = new List<DivisionRank>();
            _typedRanks[DivisionRankType.LastSeason] = new List<DivisionRank>();
            _typedRanks[DivisionRankType.Top] = new List<DivisionRank>();

            // These objects stay for the manager's lifetime and are filled with CopyFrom, so
            // references taken from TypedMyRanks stay current.
            _typedMyRanks[DivisionRankType.ThisSeason] = new DivisionRank();
            _typedMyRanks[DivisionRankType.LastSeason] = new DivisionRank();
            _typedMyRanks[DivisionRankType.Top] = new DivisionRank();

            // Tag 0 is the starting value; a reply whose tag is 0 is treated as unchanged.
            _typedChangeTags[DivisionRankType.ThisSeason] = 0;
            _typedChangeTags[DivisionRankType.LastSeason] = 0;
            _typedChangeTags[DivisionRankType.Top] = 0;

            NetClientServiceManager.Instance.RegisterHandler<GetDivisionRanksRspMsg>(HandleGetDivisionRanksRspMsg);
        }

        /// <summary>
        /// 停止时的处理
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetDivisionRanksRspMsg>();
        }

        /// <summary>
        /// 获取排名
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns>错误码</returns>
        public int GetRanks(DivisionRankType type)
        {
            // The request carries the last tag stored for this type; for example, after a reply
            // with tag 5, the next request sends 5.
            var req = new GetDivisionRanksReqMsg { Type = type, ChangeTag = _typedChangeTags[type] };
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        /// <summary>
        /// 处理获取段位排名响应消息
        /// </summary>
        /// <param name="service">服务</param>
        /// <param name="package">数据包</param>
        private void HandleGetDivisionRanksRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<GetDivisionRanksRspMsg>();
            // Example: with stored tag 5, a successful reply carrying 5 leaves the cache alone,
            // while one carrying 7 stores 7 and replaces the data. Error replies never touch the
            // cache.
            if (rsp.ErrorCode == (int)ErrorCode.Success && _typedChangeTags[rsp.Type] != rsp.ChangeTag)
            {
                _typedChangeTags[rsp.Type] = rsp.ChangeTag;

                List<DivisionRank> ranks;
                if (rsp.Ranks != null && _typedRanks.TryGetValue(rsp.Type, out ranks))
                {
                    // The list is cleared and refilled in place rather than swapped, so holders of
                    // the list see the new ranks. A null Ranks keeps the old list even though the
                    // tag has advanced.
                    ranks.Clear();
                    ranks.AddRange(rsp.Ranks);
                }

                DivisionRank myRank;
                if (rsp.MyRank != null && _typedMyRanks.TryGetValue(rsp.Type, out myRank))
                {
                    myRank.CopyFrom(rsp.MyRank);
                }
            }
            // Raised for every reply, including errors and unchanged tags, so listeners must check
            // the error code.
            OnGetRanks?.Invoke(this, rsp.ErrorCode, rsp.Type);
        }

        /// <summary>
        /// 类型排名集合
        /// </summary>
        private readonly Dictionary<DivisionRankType, List<DivisionRank>> _typedRanks =
            new Dictionary<DivisionRankType, List<DivisionRank>>();

        /// <summary>
        /// 类型我的排名集合
        /// </summary>
        private readonly Dictionary<DivisionRankType, DivisionRank> _typedMyRanks =
            new Dictionary<DivisionRankType, DivisionRank>();

        /// <summary>
        /// 类型变更标记集合
        /// </summary>
        private readonly Dictionary<DivisionRankType, long> _typedChangeTags = new Dictionary<DivisionRankType, long>();
    }
}
