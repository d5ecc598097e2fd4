/*
 * Last stand attack modes; Undefined at zero marks an unset mode.
 */
namespace Models
{
    public enum LastStandAttackMode
    {
        Undefined,
        Random,
        Hunt,
        Bully,
        Counter
    }
}
