namespace Models
{
    /// <summary>
    /// One entry of PveLineCellSpawners.json; Name is set from its key. Cells lists what is
    /// spawned and in which proportion; LineCards are the cards a plain cell ("1" with no card)
    /// gets at random, so they must not be empty when such a cell is listed.
    /// </summary>
    public class PveLineCellSpawnerConfig
    {
        public string Name { get; set; }
        public PveLineCellSpawnerItem[] Cells { get; set; }
        public string[] LineCards { get; set; }
    }
}
