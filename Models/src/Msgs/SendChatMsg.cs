/*
 * Chat messages. Outgoing requests to a single player, the room or the world each carry their text
 * in Content. Incoming chat arrives as one ChatMessage, and a failed send comes back as an error
 * code only.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_SendChatFail)]
    [MessagePackObject()]
    public struct SendChatFailMsg
    {
        [Key(0)]
        public int ErrorCode;
    }

    [NetMessage((ushort)MessageNumber.C2G_SendChatToPlayer)]
    [MessagePackObject()]
    public struct SendChatToPlayerMsg
    {
        /// <summary>
        /// The receiver's user id; only direct chat to a player carries a target.
        /// </summary>
        [Key(0)]
        public int ReceiverId;

        [Key(1)]
        public string Content;
    }

    [NetMessage((ushort)MessageNumber.C2G_SendChatToRoom)]
    [MessagePackObject()]
    public struct SendChatToRoomMsg
    {
        [Key(0)]
        public string Content;
    }

    [NetMessage((ushort)MessageNumber.C2G_SendChatToWorld)]
    [MessagePackObject()]
    public struct SendChatToWorldMsg
    {
        [Key(0)]
        public string Content;
    }

    [NetMessage((ushort)MessageNumber.G2C_ReceiveChatMessage)]
    [MessagePackObject()]
    public struct ReceiveChatMessageMsg
    {
        [Key(0)]
        public ChatMessage Message;
    }
}
