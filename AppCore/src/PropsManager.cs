/*
 * Sends a request to use a count of an item identified by its id. When the reply arrives, the
 * handler looks up the item's PropsDefine from DefineManager by the name in the reply and passes
 * it to OnUse with the error code. Use reports only whether the request could be sent.
 */
using System;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class PropsManager : Singleton<PropsManager>
    {
        public Action<PropsManager, int, PropsDefine> OnUse
        {
            get;
            set;
        }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UsePropsRspMsg>(HandleUsePropsRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UsePropsRspMsg>();
        }

        public int Use(long id, int count)
        {
            UsePropsReqMsg msg = new UsePropsReqMsg();
            msg.Id = id;
            msg.Count = count;

            if (!Singleton<NetClientServiceManager>.Instance.Send<UsePropsReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        private void HandleUsePropsRspMsg(INetClientService service, NetPackage package)
        {
            UsePropsRspMsg msg = package.GetMessage<UsePropsRspMsg>();

            // The definition is looked up for failed replies too, so listeners get one alongside
            // any error code.
            var define = Singleton<DefineManager>.Instance.GetDefine<PropsDefine>(msg.DefineName);

            OnUse?.Invoke(this, msg.ErrorCode, define);
        }
    }
}
