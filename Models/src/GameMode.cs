/*
 * Undefined is explicitly -1, so Fun takes zero and is the default value.
 */
namespace Models
{
    public enum GameMode
    {
        Undefined = -1,
        Fun,
        Competition,
        Room,
        Contest,
        LastStand,
        PvpGuide
    }
}
