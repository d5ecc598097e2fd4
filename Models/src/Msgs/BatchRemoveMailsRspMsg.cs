/*
 * Reply holding only an error code for the whole batch; no list of removed ids comes back.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1382)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchRemoveMailsRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
