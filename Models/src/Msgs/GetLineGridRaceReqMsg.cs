/*
 * Request for one race by its define name, held in a field spelled DefinName.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1247)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetLineGridRaceReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string DefinName;
    }
}
