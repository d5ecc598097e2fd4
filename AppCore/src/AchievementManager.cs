/*
 * Client-side achievement service that sends award-claim and record-fetch requests through
 * NetClientServiceManager and reports results through OnTakeAward and OnGetAchievementRecords when
 * the matching response handler runs. Start registers both handlers and Stop removes them. UserId
 * and AchievementRecords hold the last requested user and that user's records, and both
 * GetAchievementRecords and the response handler write them.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class AchievementManager : Singleton<AchievementManager>
    {
        public int UserId { get; private set; }
        public IDictionary<string, AchievementRecord> AchievementRecords { get; private set; }

        public Action<AchievementManager, int, AchievementDefine> OnTakeAward
        {
            get; set;
        }

        public Action<AchievementManager, int> OnGetAchievementRecords
        {
            get; set;
        }

        // 启动
        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<TakeAchievementAwardRspMsg>(HandleTakeAchievementAwardRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetAchievementRecordsRspMsg>(HandleGetAchievementRecordsRspMsg);
        }

        // 停止
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<TakeAchievementAwardRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetAchievementRecordsRspMsg>();
        }

        // 领取成就对应的奖励
        public int TakeAward(string defineName)
        {
            // The return value only tells whether the request went out; the award outcome arrives
            // later through OnTakeAward.
            TakeAchievementAwardReqMsg reqMsg = new TakeAchievementAwardReqMsg();
            reqMsg.DefineName = defineName;
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        // 获取成就记录
        public int GetAchievementRecords(int userId)
        {
            // UserId is set before anything is sent, so it changes even when NotConnected is
            // returned.
            this.UserId = userId;

            // The local player's records are already held by PlayerManager, so no request is sent.
            // The callback is posted to MessageLooper rather than invoked here, so it runs after
            // this method returns, when App.Update drains the looper.
            if (userId == PlayerManager.MyUserId)
            {
                this.AchievementRecords = Singleton<PlayerManager>.Instance.MyPlayer.AchievementRecords;
                int errorCode = ErrorCode.Success;
                Singleton<MessageLooper>.Instance.Post(() => OnGetAchievementRecords?.Invoke(this, errorCode));
                return errorCode;
            }

            GetAchievementRecordsReqMsg reqMsg = new GetAchievementRecordsReqMsg();
            reqMsg.UserId = userId;
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            // Records are cleared only after a successful send. A NotConnected result therefore
            // leaves the previous records in place, and after a send they stay null until the
            // response handler fills them.
            this.AchievementRecords = null;
            return ErrorCode.Success;
        }
        private void HandleTakeAchievementAwardRspMsg(INetClientService service, NetPackage package)
        {
            TakeAchievementAwardRspMsg rspMsg = package.GetMessage<TakeAchievementAwardRspMsg>();
            AchievementDefine define = Singleton<DefineManager>.Instance.GetDefine<AchievementDefine>(rspMsg.DefineName);
            OnTakeAward?.Invoke(this, rspMsg.ErrorCode, define);
        }

        private void HandleGetAchievementRecordsRspMsg(INetClientService service, NetPackage package)
        {
            GetAchievementRecordsRspMsg rspMsg = package.GetMessage<GetAchievementRecordsRspMsg>();
            // On a failure code the records are left as they were, but subscribers are still given
            // the code.
            if (rspMsg.ErrorCode == ErrorCode.Success)
                this.AchievementRecords = rspMsg.AchievementRecords;
            OnGetAchievementRecords?.Invoke(this, rspMsg.ErrorCode);
        }
    }
}
