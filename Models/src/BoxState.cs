/*
 * Three box states in order Locked, Unlocking, Unlocked; Locked is the default.
 */
namespace Models
{
    public enum BoxState
    {
        Locked,
        Unlocking,
        Unlocked
    }
}
