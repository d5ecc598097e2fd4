/*
 * Mission states in order Locked, Unlocked, Finished, Taken; Locked is default.
 */
namespace Models
{
    public enum MissionState
    {
        Locked,
        Unlocked,
        Finished,
        Taken
    }
}
