/*
 * Hint kinds for VIP renewal, expiry, invalidation and level-up; Undefined is zero.
 */
namespace Models
{
    public enum HintType
    {
        Undefined,
        PlayerVipRenew,
        FamilyVipRenew,
        PlayerVipExpired,
        FamilyVipExpired,
        FamilyVipInvalided,
        VipUpLevel
    }
}
