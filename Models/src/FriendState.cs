/*
 * Friendship states shaped like FriendRelationState, with RequestAdd and ExpectAdd for pending
 * requests.
 */
namespace Models
{
    public enum FriendState
    {
        Undefined,
        Normal,
        RequestAdd,
        ExpectAdd
    }
}
