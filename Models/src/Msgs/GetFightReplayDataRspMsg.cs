/*
 * Reply that echoes the fight id, with an error code and the replay as a raw byte array. This
 * struct does not decode the bytes.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1150)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetFightReplayDataRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public long FightId;
        
        [MessagePack.KeyAttribute(2)]
        public byte[] Data;
    }
}
