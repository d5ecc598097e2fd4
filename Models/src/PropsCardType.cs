/*
 * Props card grades; Undefined at zero marks an unset card type.
 */
namespace Models
{
    public enum PropsCardType
    {
        Undefined,
        Normal,
        Rare,
        Special
    }
}
