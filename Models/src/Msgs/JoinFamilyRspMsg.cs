/*
 * Reply holding only an error code for the join; no family data comes back.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1302)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct JoinFamilyRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
