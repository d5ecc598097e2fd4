/*
 * Age helpers that decide adulthood from an age or from a birthday measured against the local
 * clock.
 */
using System;

namespace Models
{
    public static class AgeHelper
    {
        public const int MinAdultAge = 18;

        public static bool IsAdult(int age) => age >= MinAdultAge;

        /// <summary>
        /// 判断是否成年年龄
        /// </summary>
        public static bool IsAdult(DateTime birthday)
        {
            var age = GetAgeByBirthday(birthday);
            return age >= MinAdultAge;
        }

        /// <summary>
        /// 根据生日计算当前年龄
        /// </summary>
        public static int GetAgeByBirthday(DateTime birthday)
        {
            // Subtracts one year if this year's birthday has not yet arrived, and a future
            // birthday yields 0 rather than a negative age.
            var now = DateTime.Now;
            int age = now.Year - birthday.Year;
            if (now.Month < birthday.Month || (now.Month == birthday.Month && now.Day < birthday.Day))
            {
                age--;
            }
            return age >= 0 ? age : 0;
        }
    }
}
