/*
 * Request naming the goods to buy by a single define-name string at key 0.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1112)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BuyGoodsReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string DefineName;
    }
}
