/*
 * Contest kinds; Challenge is the only member, so it is also the default.
 */
namespace Models
{
    public enum ContestType
    {
        Challenge
    }
}
