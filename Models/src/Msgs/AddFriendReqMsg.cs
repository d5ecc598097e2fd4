/*
 * Request that names one user to add as a friend, by int id. BatchAddFriendReqMsg carries an array
 * of such ids instead.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1117)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddFriendReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int FriendId;
    }
}
