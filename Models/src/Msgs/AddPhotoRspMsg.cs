/*
 * Reply giving an error code and the long id of the added photo. GetPhotosRspMsg uses the same
 * type as its dictionary key.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1263)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddPhotoRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public long PhotoId;
    }
}
