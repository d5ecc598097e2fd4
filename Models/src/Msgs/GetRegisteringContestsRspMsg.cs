/*
 * Reply with an error code and a List of Models.Contest for the requested type.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1275)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetRegisteringContestsRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<Models.Contest> Contests;
    }
}
