/*
 * Request for the contests of one Models.ContestType that are open for registration.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1274)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetRegisteringContestsReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.ContestType Type;
    }
}
