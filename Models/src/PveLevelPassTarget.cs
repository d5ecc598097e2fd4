namespace Models
{
    /// <summary>
    /// One target of a level in PveLevelsPassTargets.json: collect Amount cells whose define,
    /// card or both (by CollectType) match. Name is the level the target belongs to and is set
    /// from the file's key.
    /// </summary>
    public class PveLevelPassTarget : IPveLevelPassTarget
    {
        public string Name { get; set; }
        public PveLevelCollectType CollectType { get; set; }
        public string CellDefineName { get; set; }
        public string CardDefineName { get; set; }
        public int Amount { get; set; }
    }
}
