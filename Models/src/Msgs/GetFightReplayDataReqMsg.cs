/*
 * Request for the replay data of one fight, named by a long id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1149)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetFightReplayDataReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long FightId;
    }
}
