/*
 * Sends requests to give power to a friend or to accept power from one, and relays each server
 * reply through an event. The request methods only report whether the message could be sent. The
 * outcome arrives later through OnGivePowerToFriend or OnAcceptPowerFromFriend, and only after
 * Start has registered the reply handlers. Nothing is stored between a request and its reply, so
 * listeners can match a reply to a request only by the friend id it carries.
 */
using System;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class PowerGivingManager : Singleton<PowerGivingManager>
    {
        /// <summary>
        /// Arguments are the manager, the reply's error code, the friend id and the amount of power
        /// given.
        /// </summary>
        public Action<PowerGivingManager, int, int, int> OnGivePowerToFriend
        {
            get;
            set;
        }

        /// <summary>
        /// Arguments are the manager, the reply's error code, the friend id and the amount of power
        /// accepted.
        /// </summary>
        public Action<PowerGivingManager, int, int, int> OnAcceptPowerFromFriend
        {
            get;
            set;
        }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GivePowerToFriendRspMsg>(HandleGivePowerToFriendRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<AcceptPowerFromFriendRspMsg>(HandleAcceptPowerFromFriendRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GivePowerToFriendRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<AcceptPowerFromFriendRspMsg>();
        }

        public int GivePowerToFriend(int friendId)
        {
            GivePowerToFriendReqMsg msg = new GivePowerToFriendReqMsg();
            msg.FriendId = friendId;

            // Success here only means the request was sent; whether the gift worked is reported by
            // the reply's error code.
            if (!Singleton<NetClientServiceManager>.Instance.Send<GivePowerToFriendReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        public int AcceptPowerFromFriend(int friendId)
        {
            AcceptPowerFromFriendReqMsg msg = new AcceptPowerFromFriendReqMsg();
            msg.FriendId = friendId;

            if (!Singleton<NetClientServiceManager>.Instance.Send<AcceptPowerFromFriendReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        private void HandleGivePowerToFriendRspMsg(INetClientService service, NetPackage package)
        {
            GivePowerToFriendRspMsg msg = package.GetMessage<GivePowerToFriendRspMsg>();

            OnGivePowerToFriend?.Invoke(this, msg.ErrorCode, msg.FriendId, msg.GivenPower);
        }

        private void HandleAcceptPowerFromFriendRspMsg(INetClientService service, NetPackage package)
        {
            AcceptPowerFromFriendRspMsg msg = package.GetMessage <AcceptPowerFromFriendRspMsg >();

            OnAcceptPowerFromFriend?.Invoke(this, msg.ErrorCode, msg.FriendId, msg.AcceptedPower);
        }
    }
}
