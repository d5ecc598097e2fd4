using Common;

namespace Models
{
    /// <summary>
    /// An item kept in the bag (a PropsRecord names it). EntityType tells the kind of item, e.g.
    /// PlayerVipProps for a VIP card.
    /// </summary>
    [Define("PropsDefines.json")]
    public class PropsDefine : Define
    {
        /// <summary>
        /// PropsSkillDefine name of the skill the item brings into a fight; empty for none.
        /// </summary>
        public string Skill { get; set; }
        public string IconAtlas { get; set; }
        public string Icon { get; set; }
        public string SmallIconAtlas { get; set; }
        public string SmallIcon { get; set; }
        public string MascotAtlas { get; set; }
        public string MascotImage { get; set; }
        public string Tips { get; set; }
        /// <summary>
        /// Whether the bag offers a use button for the item.
        /// </summary>
        public bool CanUse { get; set; }
        /// <summary>
        /// View opened instead of using the item, with JumpParam as its argument; empty for none.
        /// </summary>
        public string JumpView { get; set; }
        public string JumpParam { get; set; }
        /// <summary>
        /// View that sells the item, with BuyParam as its argument; empty when it cannot be bought.
        /// </summary>
        public string BuyView { get; set; }
        public string BuyParam { get; set; }
    }
}
