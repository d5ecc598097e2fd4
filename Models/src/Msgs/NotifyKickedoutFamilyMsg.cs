using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player they were kicked out of their family.
    /// </summary>
    [NetMessage(1318)]
    [MessagePackObject]
    public struct NotifyKickedoutFamilyMsg
    {
    }
}
