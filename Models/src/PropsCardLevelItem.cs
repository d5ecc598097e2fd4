namespace Models
{
    /// <summary>
    /// One row of PropsCardLevelTable.json: the cost of upgrading a card from Level to the next
    /// level. GetItem relies on rows sorted by ascending Level.
    /// </summary>
    public class PropsCardLevelItem
    {
        public int Level { get; set; }
        public int UpFragmentCount { get; set; }
        public CurrencyType UpCurrencyType { get; set; }
        public int UpPrice { get; set; }
    }
}
