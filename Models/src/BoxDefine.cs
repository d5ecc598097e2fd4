/*
 * Box definition read from BoxDefines.json, holding its drop weight, per-player cap, unlock
 * duration, award names and opening currency.
 */
using Common;

namespace Models
{
    [Common.DefineAttribute("BoxDefines.json")]
    public class BoxDefine : Common.Define
    {

        public string Icon { get; set; }

        public int UnlockDuration { get; set; }

        public int Probability { get; set; }

        public int MaxCount { get; set; }

        public string[] Awards { get; set; }

        public CurrencyType UnlockedOpenCurrencyType { get; set; }
    }
}
