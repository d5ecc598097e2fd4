/*
 * Disguise quality grades; Undefined at zero marks an unset quality value.
 */
namespace Models
{
    public enum DisguiseQuality
    {
        Undefined,
        Normal,
        Rare,
        Special
    }
}
