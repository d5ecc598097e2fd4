/*
 * Reply carrying an error code and the define name of the purchase, so the reply can be matched to
 * its request.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1113)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BuyGoodsRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public string DefineName;
    }
}
