namespace Models
{
    /// <summary>
    /// One row of FamilyLevelTable.json: a family with at least ThresholdVitality is at Level, and
    /// UpVitality more takes it to the next row. GetItem relies on rows sorted by ascending
    /// ThresholdVitality.
    /// </summary>
    public class FamilyLevelItem
    {
        public int ThresholdVitality { get; set; }
        public int Level { get; set; }
        public int UpVitality { get; set; }
    }
}
