/*
 * Request for the player info of the user named by an int id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1065)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPlayerInfoReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int UserId;
    }
}
