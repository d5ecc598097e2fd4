/*
 * Request for the achievement records of the user named by an int id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1228)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetAchievementRecordsReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int UserId;
    }
}
