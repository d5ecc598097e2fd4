/*
 * Reasons for an anti-addiction warning; Count is last, value 3, counting those before.
 */
namespace AppCore.Controllers
{
    public enum AntiAddictionWarningReason
    {
        InUnderageCannotLoginTimeRanges,
        AheadTime,
        Expired,
        Count,
    }
}
