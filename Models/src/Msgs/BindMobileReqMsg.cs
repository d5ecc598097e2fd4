/*
 * Request carrying a nation code, a mobile number, a password and an auth code as four strings at
 * keys 0 to 3. This struct applies no format checks to any of them.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1004)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BindMobileReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string NationCode;
        
        [MessagePack.KeyAttribute(1)]
        public string Mobile;
        
        [MessagePack.KeyAttribute(2)]
        public string Password;
        
        [MessagePack.KeyAttribute(3)]
        public string AuthCode;
    }
}
