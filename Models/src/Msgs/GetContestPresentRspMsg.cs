/*
 * Reply with an error code and an int amount for the contest present.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1294)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetContestPresentRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public int Amount;
    }
}
