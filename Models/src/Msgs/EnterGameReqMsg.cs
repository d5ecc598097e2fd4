/*
 * Request naming the server to enter by its string name at key 0.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1029)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct EnterGameReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string ServerName;
    }
}
