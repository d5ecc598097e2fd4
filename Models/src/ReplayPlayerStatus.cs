/*
 * Replay player states; Stoped is zero, so it is the default.
 */
namespace Models
{
    public enum ReplayPlayerStatus
    {
        Stoped,
        Playing,
        Paused
    }
}
