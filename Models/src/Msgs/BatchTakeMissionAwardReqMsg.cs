/*
 * Request that chooses missions by a Models.MissionType, so their awards are taken together
 * without listing mission ids.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1357)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchTakeMissionAwardReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.MissionType Type;
    }
}
