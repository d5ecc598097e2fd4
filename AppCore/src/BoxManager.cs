/*
 * Sends box unlock and open requests and reports each response through OnUnlock or OnOpen,
 * together with the box id echoed back by the server. No box state is kept here. The open handler
 * turns the names in the response into defines from DefineManager before raising OnOpen.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class BoxManager : Singleton<BoxManager>
    {
        #region 公开事件
        public Action<BoxManager, int, long> OnUnlock { get; set; }
        public Action<BoxManager, int, long, BoxAwardDefine, List<PropsCardFragmentDefine>> OnOpen { get; set; }
        #endregion

        // 启动
        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UnlockBoxRspMsg>(HandleUnlockBoxRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<OpenBoxRspMsg>(HandleOpenBoxRspMsg);
        }

        // 停止
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UnlockBoxRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<OpenBoxRspMsg>();
        }


        // 解锁
        public int Unlock(long boxId)
        {
            UnlockBoxReqMsg reqMsg = new UnlockBoxReqMsg
            {
                BoxId = boxId
            };
            // Success only means the request was sent; the outcome arrives through OnUnlock.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        // 开启
        public int Open(long boxId)
        {
            OpenBoxReqMsg reqMsg = new OpenBoxReqMsg
            {
                BoxId = boxId
            };
            // Success only means the request was sent; the outcome arrives through OnOpen.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref reqMsg))
            {
                return ErrorCode.NotConnected;
            }
            return ErrorCode.Success;
        }

        private void HandleUnlockBoxRspMsg(INetClientService service, NetPackage package)
        {
            UnlockBoxRspMsg rspMsg = package.GetMessage<UnlockBoxRspMsg>();

            OnUnlock?.Invoke(this, rspMsg.ErrorCode, rspMsg.BoxId);
        }

        private void HandleOpenBoxRspMsg(INetClientService service, NetPackage package)
        {
            OpenBoxRspMsg rspMsg = package.GetMessage<OpenBoxRspMsg>();

            // The award define is looked up whatever the error code.
            BoxAwardDefine boxAwardDefine = Singleton<DefineManager>.Instance.GetDefine<BoxAwardDefine>(rspMsg.BoxAwardDefineName);

            // The fragment list stays null when the response has no names, but becomes an empty
            // list when it has an empty collection, so subscribers must handle both.
            List<PropsCardFragmentDefine> fragmentDefines = null;
            if(rspMsg.FragmentDefineNames != null)
            {
                fragmentDefines = new List<PropsCardFragmentDefine>();
                // One define is added per name, in response order, so a repeated name yields a
                // repeated entry.
                foreach (string fragmentDefineName in rspMsg.FragmentDefineNames)
                {
                    PropsCardFragmentDefine fragmentDefine = Singleton<DefineManager>.Instance.GetDefine<PropsCardFragmentDefine>(fragmentDefineName);
                    fragmentDefines.Add(fragmentDefine);
                }
            }

            OnOpen?.Invoke(this, rspMsg.ErrorCode, rspMsg.BoxId, boxAwardDefine, fragmentDefines);
        }
    }
}
