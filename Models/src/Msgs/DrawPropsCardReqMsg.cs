/*
 * Request that chooses which props package to draw from, by a Models.PropsPackageType value.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1210)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct DrawPropsCardReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.PropsPackageType Type;
    }
}
