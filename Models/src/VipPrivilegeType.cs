/*
 * Six VIP privilege kinds; SelectLineGridFile is zero, so it is the default.
 */
namespace Models
{
    public enum VipPrivilegeType
    {
        SelectLineGridFile,
        ExclusiveHeadFrame,
        FreeLineCellFace,
        FreeRole,
        FreeFashion,
        FightAddition
    }
}
