/*
 * Relation request states: Undefined at zero, then Normal, RequestMake and ExpectMake.
 */
namespace Models
{
    public enum FriendRelationState
    {
        Undefined,
        Normal,
        RequestMake,
        ExpectMake
    }
}
