/*
 * Convenience overloads that check an activity's open and validity windows against the current
 * server time and the local player, forwarding both to the ActivityDefine methods.
 */
using Common;
using Models;

namespace AppCore
{
    public static class ActivityDefineExtensions
    {
        public static bool InOpenTimeRange(this ActivityDefine define)
        {
            return define.InOpenTimeRange(ServerTimestamp.Instance.NowDateTime, Singleton<PlayerManager>.Instance.MyPlayer);
        }

        public static bool InValidityTimeRange(this ActivityDefine define)
        {
            return define.InValidityTimeRange(ServerTimestamp.Instance.NowDateTime, Singleton<PlayerManager>.Instance.MyPlayer);
        }
    }
}
