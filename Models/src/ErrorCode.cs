using System.Collections.Generic;
using Common;

namespace Models
{
    /// <summary>
    /// The error codes the client checks or returns itself; any other code comes from the server.
    /// The texts of all codes are in ErrorCode.json.
    /// </summary>
    public static class ErrorCode
    {
        public const int Success = 0;
        /// <summary>
        /// The request could not be sent: no connection to the server.
        /// </summary>
        public const int NotConnected = 9;
        /// <summary>
        /// There is no signed-in player to act for.
        /// </summary>
        public const int NotLogin = 10;
        /// <summary>
        /// A name was refused locally because it holds an illegal word.
        /// </summary>
        public const int NickNameExists = 18;
        /// <summary>
        /// No pair of cells could be picked for a skill's target.
        /// </summary>
        public const int RandomTargetCellPairFailed = 15005;

        /// <summary>
        /// The text of a code from ErrorCode.json, or the code itself when it has none.
        /// </summary>
        public static string ToString(int code)
        {
            var texts = Singleton<ConfigManager>.Instance.Get<Dictionary<int, string>>(ConfigConsts.ErrorCode);
            if (texts != null && texts.TryGetValue(code, out var text))
            {
                return text;
            }

            return code.ToString();
        }
    }
}
