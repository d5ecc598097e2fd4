/*
 * Request setting the IsThirdGuest flag on or off, answered by a reply that holds only an error
 * code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SetIsThirdGuest)]
    [MessagePackObject()]
    public struct SetIsThirdGuestReqMsg
    {
        [Key(0)]
        public bool IsThirdGuest;
    }

    [NetMessage((ushort)MessageNumber.G2C_SetIsThirdGuest)]
    [MessagePackObject()]
    public struct SetIsThirdGuestRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
