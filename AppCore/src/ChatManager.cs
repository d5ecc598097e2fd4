/*
 * Sends player chat to five kinds of destinations and passes incoming chat and send failures on to
 * listeners through the OnReceiveMessage and OnSendFail callbacks. Each send method optionally
 * filters the text, wraps it in its own message type and hands it to NetClientServiceManager,
 * returning 0 or ErrorCode.NotConnected at once. The server's answers come back later through the
 * two handlers that Start registers. Start must run before any reply can reach a callback, and
 * Stop removes both handlers again.
 */
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    /// <summary>
    /// 负责玩家之间聊天的管理类。所有非static属性、方法都应该是与界面无关的。
    /// </summary>
    public class ChatManager : Singleton<ChatManager>
    {
        /// <summary>
        /// ChatManager, ChatMessage
        /// </summary>
        public System.Action<ChatManager, ChatMessage> OnReceiveMessage { get; set; }

        /// <summary>
        /// ChatManager, ErrorCode
        /// </summary>
        public System.Action<ChatManager, int> OnSendFail { get; set; }

        /// <summary>
        /// 请在进入游戏世界时调用
        /// </summary>
        public void Start()
        {
            // Both handlers are keyed by message type, so received chat and send-failure replies
            // reach this class only between Start and Stop.
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<ReceiveChatMessageMsg>(HandleReceiveChatMessageMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<SendChatFailMsg>(HandleSendChatFailMsg);
        }

        /// <summary>
        /// 请在退出游戏世界时调用
        /// </summary>
        public void Stop()
        {
            // After this, chat and failure messages no longer reach OnReceiveMessage or
            // OnSendFail.
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<ReceiveChatMessageMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<SendChatFailMsg>();
        }

        /// <summary>
        /// 发送给指定玩家
        /// </summary>
        public int SendToPlayer(int receiverId, ref string content)
        {
            // Filtering happens only when the client config enables it. The filtered text is
            // written back through the ref parameter, so the caller sees exactly what was sent,
            // even if the send then fails.
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                content = Singleton<IllegalWordManager>.Instance.Replace(content, '*');
            }
            var message = new SendChatToPlayerMsg
            {
                ReceiverId = receiverId,
                Content = content,
            };
            // A false return from Send becomes ErrorCode.NotConnected. A 0 result means the
            // message was handed off, not that the server accepted it; a rejection arrives later
            // through OnSendFail.
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 发送给房间里的所有人
        /// </summary>
        public int SendToRoom(ref string content)
        {
            // Same filtering as SendToPlayer; the changed text goes back to the caller through
            // ref.
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                content = Singleton<IllegalWordManager>.Instance.Replace(content, '*');
            }
            var message = new SendChatToRoomMsg
            {
                Content = content,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 发送世界聊天的消息
        /// </summary>
        public int SendChatToWorld(ref string content)
        {
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                content = Singleton<IllegalWordManager>.Instance.Replace(content, '*');
            }
            var message = new SendChatToWorldMsg
            {
                Content = content,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 发送聊天到当前家族
        /// </summary>
        public int SendChatToFamily(ref string content)
        {
            // The family, fight, world and room variants differ only in the message type sent.
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                content = Singleton<IllegalWordManager>.Instance.Replace(content, '*');
            }
            var message = new SendChatToFamilyMsg
            {
                Content = content,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 发送聊天到当前战斗
        /// </summary>
        public int SendChatToFight(ref string content)
        {
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                content = Singleton<IllegalWordManager>.Instance.Replace(content, '*');
            }
            var message = new SendChatToFightMsg
            {
                Content = content,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        private void HandleReceiveChatMessageMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ReceiveChatMessageMsg>();
            // Messages from a sender whose UserId is a key in the block list are dropped without
            // any callback.
            if (!Singleton<BlockManager>.Instance.Blocks.ContainsKey(msg.Message.Sender.UserId))
            {
                OnReceiveMessage?.Invoke(this, msg.Message);
            }
        }

        private void HandleSendChatFailMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SendChatFailMsg>();
            // The server's error code is passed through unchanged. Nothing here links it to the
            // send call that caused it.
            OnSendFail?.Invoke(this, msg.ErrorCode);
        }
    }
}
