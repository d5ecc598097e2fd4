/*
 * Props package kinds; Undefined at zero, then Chase, Smart, Speed.
 */
namespace Models
{
    public enum PropsPackageType
    {
        Undefined,
        Chase,
        Smart,
        Speed
    }
}
