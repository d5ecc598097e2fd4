/*
 * Chat request that sends Content text to the family, with no other field.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SendChatToFamily)]
    [MessagePackObject()]
    public struct SendChatToFamilyMsg
    {
        [Key(0)]
        public string Content;
    }
}
