/*
 * Award definition read from AwardDefines.json, giving type, icon and atlas, amount with hint
 * text, and item name.
 */
using MessagePack;

namespace Models
{
    [Common.DefineAttribute("AwardDefines.json")]
    public class AwardDefine : Common.Define
    {
        public AwardType Type { get; set; }

        public string Icon { get; set; }

        public string SpriteAtlas { get; set; }

        public int Amount { get; set; }

        public string AmountHint { get; set; }

        public string ItemName { get; set; }
    }
}
