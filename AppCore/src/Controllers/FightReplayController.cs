/*
 * Requests a recorded fight from the server and turns the reply into a replay player. Start
 * registers the response handler and Stop removes it, so requests are only answered between the
 * two calls. GetFightReplayData returns at once with a send status. The real result arrives later
 * through OnGetFightReplayDataRsp, with the server's error code and, on success, a
 * FightReplayPlayer built from the decoded records.
 */
using Common;
using Network;
using Models;
using Models.Msgs;
using System;
using System.Collections.Generic;
using MessagePack;

namespace AppCore.Controllers
{
    /// <summary>
    /// 战斗回放
    /// </summary>
    public class FightReplayController : Singleton<FightReplayController>
    {
        /// <summary>
        /// 获取战斗回放数据响应事件
        /// </summary>
        public event Action<int, IReplayPlayer> OnGetFightReplayDataRsp;

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            // Responses reach OnGetFightReplayDataRsp only while this registration is in place.
            NetClientServiceManager.Instance.RegisterHandler<GetFightReplayDataRspMsg>(HandleGetFightReplayDataReqMsg);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<GetFightReplayDataRspMsg>();
        }

        /// <summary>
        /// 获取战斗回放数据
        /// </summary>
        /// <param name="fightId"></param>
        /// <returns></returns>
        public int GetFightReplayData(long fightId)
        {
            var msg = new GetFightReplayDataReqMsg()
            {
                FightId = fightId
            };
            // A false result from Send means the request never left and is reported as
            // ErrorCode.NotConnected; 0 means only that it was sent, not that replay data exists.
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// 处理获取战斗回放数据响应
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleGetFightReplayDataReqMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetFightReplayDataRspMsg>();
            IReplayPlayer player = null;
            // On a non-zero error code no data is read, and subscribers receive a null player with
            // that code.
            if (msg.ErrorCode == 0)
            {
                // The payload is a MessagePack-encoded list of ReplayRecord entries, decoded
                // before the player is built.
                var records = MessagePackSerializer.Deserialize<List<ReplayRecord>>(msg.Data);
                player = new FightReplayPlayer(msg.FightId, records);
            }
            OnGetFightReplayDataRsp?.Invoke(msg.ErrorCode, player);
        }
    }
}
