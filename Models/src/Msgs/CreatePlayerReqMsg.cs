/*
 * Request carrying the chosen nickname for a new player, as a string at key 0.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1035)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct CreatePlayerReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string NickName;
    }
}
