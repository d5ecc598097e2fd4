/*
 * Box award definition read from BoxAwardDefines.json, with a drop weight, a maximum count, and an
 * amount of an item or fragment type.
 */
namespace Models
{
    [Common.DefineAttribute("BoxAwardDefines.json")]
    public class BoxAwardDefine : Common.Define
    {

        public BoxAwardType Type { get; set; }

        public string Icon { get; set; }

        public string ItemName { get; set; }

        public PropsCardType FragmentType { get; set; }

        public int Amount { get; set; }

        public int Probability { get; set; }

        public int MaxCount { get; set; }
    }

}
