/*
 * Reply giving an error code and a List of define-name strings for the batch. It has the same
 * shape as DrawPropsCardRspMsg.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1358)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchTakeMissionAwardRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<string> DefineNames;
    }
}
