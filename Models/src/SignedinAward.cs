/*
 * A sign-in award entry naming an award definition, with its currency type and price.
 */
using Common;

namespace Models
{
    public class SignedinAward
    {
        public string Award { get; set; }
        public AwardDefine AwardDefine { get { return Singleton<DefineManager>.Instance.GetDefine<AwardDefine>(Award); } }
        public CurrencyType CurrencyType { get; set; }
        public int Price { get; set; }
    }
}
