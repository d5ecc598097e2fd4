/*
 * Claims a chapter cover award by define name and reports the server's answer through
 * OnTakeCoverAward, with the define resolved from the name echoed in the response. Start registers
 * the response handler and Stop removes it, so responses reach this class only between those
 * calls.
 */
using System;
using Models.Msgs;
using Models;
using Network;
using Common;

namespace AppCore
{
    public class ChapterBook : Singleton<ChapterBook>
    {
        public Action<ChapterBook, int, ChapterCoverDefine> OnTakeCoverAward
        {
            get; set;
        }

        // 启动
        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<TakeChapterCoverAwardRspMsg>(HandleTakeChapterCoverAwardReqMsg);
        }

        // 停止
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<TakeChapterCoverAwardRspMsg>();
        }

        // 领取章节封面奖励
        public int TakeCoverAward(string defineName)
        {
            TakeChapterCoverAwardReqMsg reqMsg = new TakeChapterCoverAwardReqMsg();
            reqMsg.DefineName = defineName;
            // NotConnected is returned only when the send fails; Success does not mean the award
            // was granted.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        private void HandleTakeChapterCoverAwardReqMsg(INetClientService service, NetPackage package)
        {
            TakeChapterCoverAwardRspMsg rspMsg = package.GetMessage<TakeChapterCoverAwardRspMsg>();
            // The define is looked up whatever the error code.
            ChapterCoverDefine define = Singleton<DefineManager>.Instance.GetDefine<ChapterCoverDefine>(rspMsg.DefineName);
            OnTakeCoverAward?.Invoke(this, rspMsg.ErrorCode, define);
        }
    }
}
