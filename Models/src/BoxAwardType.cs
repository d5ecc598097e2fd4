/*
 * Box award kinds; Undefined at zero marks an unset award type.
 */
namespace Models
{
    public enum BoxAwardType
    {
        Undefined,
        Coin,
        Props,
        Fragment
    }
}
