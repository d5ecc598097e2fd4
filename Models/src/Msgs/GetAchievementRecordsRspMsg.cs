/*
 * Reply with an error code and the records as a Dictionary keyed by string, with
 * Models.AchievementRecord values. MessagePack writes the dictionary as a map.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1229)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetAchievementRecordsRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.Dictionary<string, Models.AchievementRecord> AchievementRecords;
    }
}
