/*
 * Request carrying an image name and its Models.ImageState. AddPhotoRspMsg answers it with a long
 * photo id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1262)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddPhotoReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string ImageName;
        
        [MessagePack.KeyAttribute(1)]
        public Models.ImageState ImageState;
    }
}
