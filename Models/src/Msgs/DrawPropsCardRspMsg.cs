/*
 * Reply with an error code and the draw results as a List of define-name strings, one string per
 * result.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1211)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct DrawPropsCardRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<string> DefineNames;
    }
}
