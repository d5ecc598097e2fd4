/*
 * Player kinds; Normal is the only member and the default.
 */
namespace Models
{
    public enum PlayerType
    {
        Normal
    }
}
