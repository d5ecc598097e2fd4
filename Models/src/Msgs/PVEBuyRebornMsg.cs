/*
 * Request carrying a yes-or-no choice on buying a rebirth in PVE, answered by a reply that holds
 * only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_PVEBuyReborn)]
    [MessagePackObject()]
    public struct PVEBuyRebornReqMsg
    {
        /// <summary>
        /// 是否购买
        /// </summary>
        [Key(0)]
        public bool Buy;
    }

    [NetMessage((ushort)MessageNumber.G2C_PVEBuyReborn)]
    [MessagePackObject()]
    public struct PVEBuyRebornRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
