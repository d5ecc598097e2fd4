/*
 * Reply with an error code and a single Models.LineGridRace, the element type of
 * GetLineGridRaceRanksRspMsg's list.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1248)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetLineGridRaceRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.LineGridRace Race;
    }
}
