/*
 * Client-side wrapper for mission rewards. Each public method sends one request and returns 0 or
 * ErrorCode.NotConnected at once, and the server's answer comes back through a handler registered
 * in Start that raises the matching On... callback with the error code. Start also loads the daily
 * and weekly point award tables from config and totals the award amounts of all daily and weekly
 * missions. The handlers keep no state of their own; they only turn define names in responses into
 * MissionDefine objects before calling listeners.
 */
using System;
using Network;
using Models;
using Models.Msgs;
using Common;

namespace AppCore
{
    public class MissionManager : Singleton<MissionManager>
    {
        public MissionPointAward[] DailyMissionPointAwards { get; private set; }
        public MissionPointAward[] WeeklyMissionPointAwards { get; private set; }
        public int TotalDailyMissionPoint { get; private set; }
        public int TotalWeeklyMissionPoint { get; private set; }

        public Action<MissionManager, int, MissionDefine> OnTakeMissionAward { get; set; }
        public Action<MissionManager, int, MissionDefine[]> OnBatchTakeMissionAward { get; set; }
        public Action<MissionManager, int, int> OnTakeDailyMissionPointAward { get; set; }
        public Action<MissionManager, int, int> OnTakeWeeklyMissionPointAward { get; set; }
        public Action<MissionManager, int, string> OnReportAddMissionProgress { get; set; }
        public Action<MissionManager> OnNotifyMissionsReset { get; set; }

        public void Start()
        {
            // The award tables are read again from configuration on every Start.
            DailyMissionPointAwards = ConfigManager.Instance.Get<MissionPointAward[]>("DailyMissionPointAwards.json");
            WeeklyMissionPointAwards = ConfigManager.Instance.Get<MissionPointAward[]>("WeeklyMissionPointAwards.json");
            // The totals are reset before summing, so calling Start again does not count the
            // amounts twice.
            TotalDailyMissionPoint = 0;
            TotalWeeklyMissionPoint = 0;
            // Each mission define adds the summed amounts of its awards to the total for its type.
            // Defines of any other type match no case and add nothing.
            DefineManager.Instance.ForeachDefines<MissionDefine>(define =>
            {
                switch (define.Type)
                {
                case MissionType.Daily: TotalDailyMissionPoint += GetTotalAwardAmount(define.Awards); break;
                case MissionType.Weekly: TotalWeeklyMissionPoint += GetTotalAwardAmount(define.Awards); break;
                }
                return true;
            });

            // Stop unregisters these same six message types.
            NetClientServiceManager.Instance.RegisterHandler<TakeMissionAwardRspMsg>(HandleTakeMissionAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<BatchTakeMissionAwardRspMsg>(HandleBatchTakeMissionAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeDailyMissionPointAwardRspMsg>(HandleTakeDailyMissionPointAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeWeeklyMissionPointAwardRspMsg>(HandleTakeWeeklyMissionPointAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ReportAddMissionProgressRspMsg>(HandleReportAddMissionProgressRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyMissionsResetMsg>(HandleNotifyMissionsResetMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<TakeMissionAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<BatchTakeMissionAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeDailyMissionPointAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeWeeklyMissionPointAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ReportAddMissionProgressRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyMissionsResetMsg>();
        }

        /// <summary>
        /// Success or failure arrives later through OnTakeMissionAward; a 0 here only means the
        /// request was handed to the network.
        /// </summary>
        public int TakeMissionAward(string defineName)
        {
            var msg = new TakeMissionAwardReqMsg
            {
                DefineName = defineName
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        /// <summary>
        /// The reply carries a list of define names, which the handler resolves to MissionDefine
        /// objects for OnBatchTakeMissionAward.
        /// </summary>
        public int BatchTakeMissionAward(MissionType type)
        {
            var msg = new BatchTakeMissionAwardReqMsg
            {
                Type = type,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        /// <summary>
        /// The reply echoes the index to OnTakeDailyMissionPointAward, so a listener can match the
        /// reply to this request.
        /// </summary>
        public int TakeDailyMissionPointAward(int index)
        {
            var msg = new TakeDailyMissionPointAwardReqMsg
            {
                Index = index,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int TakeWeeklyMissionPointAward(int index)
        {
            var msg = new TakeWeeklyMissionPointAwardReqMsg
            {
                Index = index
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        /// <summary>
        /// Progress is only reported to the server; nothing changes locally, and the reply echoes
        /// the define name to OnReportAddMissionProgress.
        /// </summary>
        public int ReportAddProgress(string defineName)
        {
            var msg = new ReportAddMissionProgressReqMsg
            {
                DefineName = defineName
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        /// <summary>
        /// Sums Amount over the named award defines and skips names with no define. For awards
        /// worth 10 and 20 plus one unknown name, the total is 30.
        /// </summary>
        private int GetTotalAwardAmount(string[] defineNames)
        {
            var total = 0;
            foreach (var defineName in defineNames)
            {
                var define = DefineManager.Instance.GetDefine<AwardDefine>(defineName);
                if (define != null)
                {
                    total += define.Amount;
                }
            }
            return total;
        }

        private void HandleTakeMissionAwardRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<TakeMissionAwardRspMsg>();
            // The define is looked up by the name in the reply and passed on even when the lookup
            // finds nothing, so listeners may receive a null define.
            var define = DefineManager.Instance.GetDefine<MissionDefine>(rsp.DefineName);
            if (OnTakeMissionAward != null) OnTakeMissionAward(this, rsp.ErrorCode, define);
        }

        private void HandleBatchTakeMissionAwardRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<BatchTakeMissionAwardRspMsg>();
            // The array matches the reply's name list in length and order; an unknown name leaves
            // a null entry.
            var defines = new MissionDefine[rsp.DefineNames.Count];
            for (var i = 0; i < defines.Length; ++i)
            {
                defines[i] = DefineManager.Instance.GetDefine<MissionDefine>(rsp.DefineNames[i]);
            }
            if (OnBatchTakeMissionAward != null) OnBatchTakeMissionAward(this, rsp.ErrorCode, defines);
        }

        private void HandleTakeDailyMissionPointAwardRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<TakeDailyMissionPointAwardRspMsg>();
            if (OnTakeDailyMissionPointAward != null) OnTakeDailyMissionPointAward(this, rsp.ErrorCode, rsp.Index);
        }

        private void HandleTakeWeeklyMissionPointAwardRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<TakeWeeklyMissionPointAwardRspMsg>();
            if (OnTakeWeeklyMissionPointAward != null) OnTakeWeeklyMissionPointAward(this, rsp.ErrorCode, rsp.Index);
        }

        private void HandleReportAddMissionProgressRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<ReportAddMissionProgressRspMsg>();
            if (OnReportAddMissionProgress != null) OnReportAddMissionProgress(this, rsp.ErrorCode, rsp.DefineName);
        }

        /// <summary>
        /// Only notifies listeners; this class holds no per-mission data that would need resetting.
        /// </summary>
        private void HandleNotifyMissionsResetMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyMissionsResetMsg>();
            if (OnNotifyMissionsReset != null) OnNotifyMissionsReset(this);
        }
    }
}
