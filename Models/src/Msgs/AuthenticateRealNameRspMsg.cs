/*
 * Reply to a real-name check. It reports whether the check passed, an age, a remaining
 * anti-addiction time and a text message, serialized in key order 0 through 4.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1184)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AuthenticateRealNameRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public bool IsRealName;
        
        /// <summary>
        /// The age is a plain int sent next to IsRealName; the struct itself does not tie one value
        /// to the other.
        /// </summary>
        [MessagePack.KeyAttribute(2)]
        public int Age;
        
        /// <summary>
        /// 剩余时间长度（秒）
        /// </summary>
        [MessagePack.KeyAttribute(3)]
        public long AntiAddictionRemainingTime;
        
        [MessagePack.KeyAttribute(4)]
        public string Message;
    }
}
