/*
 * Request for the photos of the user named by an int id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1260)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPhotosReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int UserId;
    }
}
