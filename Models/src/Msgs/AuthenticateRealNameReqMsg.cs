/*
 * Request carrying a name and an identity card string for real-name checking. Both travel as plain
 * MessagePack strings.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1183)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AuthenticateRealNameReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string Name;
        
        [MessagePack.KeyAttribute(1)]
        public string IdCard;
    }
}
