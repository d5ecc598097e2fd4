using Common;

namespace Models
{
    /// <summary>
    /// A shop item. ItemName names what the purchase gives (a props, disguise or other define),
    /// Amount how many of it. Price and OriginalPrice are in CurrencyType; Money prices are in
    /// hundredths, so 1999 means 19.99.
    /// </summary>
    [Define("GoodsDefines.json")]
    public class GoodsDefine : Define
    {
        public CurrencyType CurrencyType { get; set; }
        public int Price { get; set; }
        /// <summary>
        /// The price before the discount, shown struck through beside Price.
        /// </summary>
        public int OriginalPrice { get; set; }
        public string PriceSaveHint { get; set; }
        /// <summary>
        /// Platform product id used when the goods are paid through the store.
        /// </summary>
        public string PayId { get; set; }
        public string ItemName { get; set; }
        public int Amount { get; set; }
        /// <summary>
        /// Shop pages (e.g. togRecommend, togDiamond) the goods are listed on.
        /// </summary>
        public string[] Categories { get; set; }
        /// <summary>
        /// Badge or group inside a page, e.g. Personal or Family on the renew page; empty for none.
        /// </summary>
        public string SubCategory { get; set; }
        /// <summary>
        /// Sort key inside a page, ascending.
        /// </summary>
        public int Order { get; set; }
        public bool ShowInShop { get; set; }
        /// <summary>
        /// Day of the first-purchase pack, counting from 1; 0 for other goods.
        /// </summary>
        public int OnlyForDay { get; set; }
        /// <summary>
        /// AwardDefine names given on top of the goods.
        /// </summary>
        public string[] ExtraAwards { get; set; }
        public string SpriteAtlas { get; set; }
        public string Icon { get; set; }
        public string BigImage { get; set; }
        /// <summary>
        /// Prefab of the preview panel; empty for goods without a preview.
        /// </summary>
        public string PreviewPrefab { get; set; }

        /// <summary>
        /// The lists start empty rather than null, so goods that omit them are on no page and have
        /// no extra awards.
        /// </summary>
        public GoodsDefine()
        {
            Categories = new string[0];
            ExtraAwards = new string[0];
        }
    }
}
