/*
 * Reply with an error code and a Dictionary of Models.Photo keyed by long photo id, the id type
 * that AddPhotoRspMsg returns.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1261)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPhotosRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.Dictionary<long, Models.Photo> Photos;
    }
}
