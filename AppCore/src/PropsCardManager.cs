/*
 * A singleton that forwards item card actions to the server (upgrading, drawing, wearing,
 * unwearing and choosing the current suit) and reports each reply through an event. Start must run
 * first: it loads the draw package settings into Drawings and registers a handler for each of the
 * five reply types, which Stop unregisters again. Each request method builds one message and sends
 * it through the shared network manager, returning NotConnected when the send fails and Success
 * otherwise. The real outcome arrives later, when the matching handler fires its event with the
 * server's error code. DrawCheck is the one method that sends nothing; it asks
 * PropsCardDrawChecker about the signed-in player instead.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    /// <summary>
    /// Sends item card requests and turns the replies' define names into defines for listeners.
    /// </summary>
    public class PropsCardManager : Singleton<PropsCardManager>
    {
        /// <summary>
        /// Keyed by package type with the settings read from config; the setter is private and is
        /// called only in Start, so a second Start replaces the whole dictionary.
        /// </summary>
        public Dictionary<PropsPackageType, PropsPackageDrawing> Drawings
        {
            get;
            private set;
        }

        /// <summary>
        /// Arguments are the server's error code and the define found for the card name echoed in
        /// the reply.
        /// </summary>
        public Action<PropsCardManager, int, PropsCardDefine> OnUpLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Each reply gets a new list, so a listener may keep it without it being changed by a
        /// later draw.
        /// </summary>
        public Action<PropsCardManager, int, List<PropsCardFragmentDefine>> OnDraw
        {
            get;
            set;
        }

        /// <summary>
        /// OnWear, OnUnwear and OnSetCurrentSuitIndex carry only the error code, so a listener that
        /// needs the suit or slot it asked for must remember them itself.
        /// </summary>
        public Action<PropsCardManager, int> OnWear
        {
            get;
            set;
        }

        public Action<PropsCardManager, int> OnUnwear
        {
            get;
            set;
        }

        public Action<PropsCardManager, int> OnSetCurrentSuitIndex
        {
            get;
            set;
        }

        public Action<PropsCardManager, int, PropsPackageType> OnDrawPropsCardCheck
        {
            get;
            set;
        }

        public void Start()
        {
            // Draw package settings come from config at start and stay null before Start runs.
            Drawings = Singleton<ConfigManager>.Instance.Get<Dictionary<PropsPackageType, PropsPackageDrawing>>("PropsPackageDrawings.json");

            // Each reply type registered here is unregistered by type in Stop, so adding a reply
            // type means adding a line in both methods.
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UpLevelPropsCardRspMsg>(HandleUpLevelPropsCardRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<DrawPropsCardRspMsg>(HandleDrawPropsCardRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<WearPropsCardRspMsg>(HandleWearPropsCardRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UnwearPropsCardRspMsg>(HandleUnwearPropsCardRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<SetCurrentPropsCardSuitIndexRspMsg>(HandleSetCurrentPropsCardSuitIndexRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UpLevelPropsCardRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<DrawPropsCardRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<WearPropsCardRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UnwearPropsCardRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<SetCurrentPropsCardSuitIndexRspMsg>();
        }

        /// <summary>
        /// Every request method returns OK once the message is sent; the server's result arrives
        /// through the matching event.
        /// </summary>
        public int UpLevel(string defineName)
        {
            UpLevelPropsCardReqMsg msg = new UpLevelPropsCardReqMsg();
            msg.DefineName = defineName;

            if (!Singleton<NetClientServiceManager>.Instance.Send<UpLevelPropsCardReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// Checks locally whether a draw is allowed before sending one, without any server request.
        /// </summary>
        public int DrawCheck(PropsPackageType type)
        {
            // The player is read at call time, so the check uses whatever state the player holds
            // right now, not state captured at Start.
            Player player = Singleton<PlayerManager>.Instance.MyPlayer;
            // Without a signed-in player there is nothing to check against.
            if (player == null)
            {
                return ErrorCode.NotLogin;
            }

            bool goldNotEnough = false;
            // The gold flag is not passed on; callers get only the error code.
            int errorCode = PropsCardDrawChecker.Check(type, player, out goldNotEnough);

            return errorCode;
        }

        /// <summary>
        /// Draw does not run DrawCheck itself; a caller that wants the local check must call it
        /// first and then Draw.
        /// </summary>
        public int Draw(PropsPackageType type)
        {
            DrawPropsCardReqMsg msg = new DrawPropsCardReqMsg();
            msg.Type = type;

            if (!Singleton<NetClientServiceManager>.Instance.Send<DrawPropsCardReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// Suit and slot indices are sent as given, with no local range check.
        /// </summary>
        public int Wear(string defineName, int suitIndex, int slotIndex)
        {
            WearPropsCardReqMsg msg = new WearPropsCardReqMsg();
            msg.DefineName = defineName;
            msg.SuitIndex = suitIndex;
            msg.SlotIndex = slotIndex;

            if (!Singleton<NetClientServiceManager>.Instance.Send<WearPropsCardReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// Only the card name and suit go out; no slot index is sent.
        /// </summary>
        public int Unwear(string defineName, int suitIndex)
        {
            UnwearPropsCardReqMsg msg = new UnwearPropsCardReqMsg();
            msg.DefineName = defineName;
            msg.SuitIndex = suitIndex;

            if (!Singleton<NetClientServiceManager>.Instance.Send<UnwearPropsCardReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// The index is sent as given, and the current suit is not changed locally; the result
        /// comes only through OnSetCurrentSuitIndex.
        /// </summary>
        public int SetCurrentSuitIndex(int suitIndex)
        {
            SetCurrentPropsCardSuitIndexReqMsg msg = new SetCurrentPropsCardSuitIndexReqMsg();
            msg.SuitIndex = suitIndex;

            if (!Singleton<NetClientServiceManager>.Instance.Send<SetCurrentPropsCardSuitIndexReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        private void HandleUpLevelPropsCardRspMsg(INetClientService service, NetPackage package)
        {
            UpLevelPropsCardRspMsg msg = package.GetMessage<UpLevelPropsCardRspMsg>();

            // The define is looked up even on error, so listeners get whatever the lookup returns
            // for the name sent back.
            var define = Singleton<DefineManager>.Instance.GetDefine<PropsCardDefine>(msg.DefineName);

            OnUpLevel?.Invoke(this, msg.ErrorCode, define);
        }

        private void HandleDrawPropsCardRspMsg(INetClientService service, NetPackage package)
        {
            DrawPropsCardRspMsg msg = package.GetMessage<DrawPropsCardRspMsg>();

            // Defines keep the order and duplicates of the names drawn, so drawing the same
            // fragment twice gives two entries.
            List<PropsCardFragmentDefine> defines = new List<PropsCardFragmentDefine>();
            // A reply with a null name list throws here, before listeners are told.
            foreach (string defineName in msg.DefineNames)
            {
                // Each name is looked up on its own, and whatever GetDefine returns for it is
                // added unchanged, keeping the list the same length as the name list.
                var define = Singleton<DefineManager>.Instance.GetDefine<PropsCardFragmentDefine>(defineName);
                defines.Add(define);
            }

            // The error code travels with the list, so on an error reply listeners still get the
            // defines for any names that came back.
            OnDraw?.Invoke(this, msg.ErrorCode, defines);
        }

        private void HandleWearPropsCardRspMsg(INetClientService service, NetPackage package)
        {
            WearPropsCardRspMsg msg = package.GetMessage<WearPropsCardRspMsg>();

            OnWear?.Invoke(this, msg.ErrorCode);
        }

        private void HandleUnwearPropsCardRspMsg(INetClientService service, NetPackage package)
        {
            UnwearPropsCardRspMsg msg = package.GetMessage<UnwearPropsCardRspMsg>();

            OnUnwear?.Invoke(this, msg.ErrorCode);
        }

        private void HandleSetCurrentPropsCardSuitIndexRspMsg(INetClientService service, NetPackage package)
        {
            SetCurrentPropsCardSuitIndexRspMsg msg = package.GetMessage<SetCurrentPropsCardSuitIndexRspMsg>();

            OnSetCurrentSuitIndex?.Invoke(this, msg.ErrorCode);
        }
    }
}
