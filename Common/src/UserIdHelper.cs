/*
 * Splits user ids by range: 1 to 9999 are robots, above 9999 are real users, and 0 or negative ids
 * are neither.
 */
namespace Common
{
    public static class UserIdHelper
    {
        public const int MaxRobotId = 9999;

        public static bool IsRobot(int userId)
        {
            return userId > 0 && userId <= MaxRobotId;
        }

        public static bool IsReal(int userId)
        {
            return userId > MaxRobotId;
        }
    }
}
