/*
 * Reply returning an error code, an account string, a password and a guest flag.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1005)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BindMobileRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public string Account;
        
        /// <summary>
        /// Key 3 places Password after IsGuest (key 2) on the wire, even though Password is
        /// declared first; MessagePack follows the keys, not the declaration order.
        /// </summary>
        [MessagePack.KeyAttribute(3)]
        public string Password;
        
        [MessagePack.KeyAttribute(2)]
        public bool IsGuest;
    }
}
