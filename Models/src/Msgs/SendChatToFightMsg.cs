/*
 * Chat request that sends Content text within a fight, with no other field.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SendChatToFight)]
    [MessagePackObject()]
    public struct SendChatToFightMsg
    {
        [Key(0)]
        public string Content;
    }
}
