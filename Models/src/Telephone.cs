/*
 * Handles phone accounts stored as "nationCode_mobile". Make builds that form after trimming both
 * parts, and Parse splits it back and validates each part. Only nation code "86" passes, and the
 * mobile part must be a non-empty string of digits.
 */
using System;

namespace Models
{
    public static class Telephone
    {
        public static bool Parse(string account, out string nationCode, out string mobile)
        {
            if (!string.IsNullOrEmpty(account))
            {
                // Segments after the second are ignored, so "86_123_x" parses as code "86" and
                // mobile "123".
                string[] segs = account.Split('_');
                if (segs.Length >= 2)
                {
                    nationCode = segs[0].Trim();
                    mobile = segs[1].Trim();
                    // The out values are still set when validation fails, so callers must check
                    // the return value.
                    return CheckNationCode(nationCode) && CheckMobile(mobile);
                }
            }
            nationCode = null;
            mobile = null;
            return false;
        }

        public static string Make(string nationCode, string mobile)
        {
            return string.Format("{0}_{1}", nationCode.Trim(), mobile.Trim());
        }

        public static bool CheckNationCode(string nationCode)
        {
            if (nationCode == "86")
                return true;
            return false;
        }

        public static bool CheckMobile(string mobile)
        {
            foreach (var c in mobile)
            {
                if (!char.IsDigit(c))
                    return false;
            }
            // The digit loop passes an empty string, so this length test is what rejects "".
            return mobile.Length > 0;
        }
    }

}
