/*
 * Relation kinds; the trailing Count member equals the number of real kinds, five.
 */
namespace Models
{
    public enum FriendRelation
    {
        Friend,
        Lover,
        Spouse,

        Brother,
        Buddie,

        Count
    }
}
