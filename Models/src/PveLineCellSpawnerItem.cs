namespace Models
{
    /// <summary>
    /// A cell a PVE spawner makes: Proportion copies of it go into each shuffled round.
    /// </summary>
    public class PveLineCellSpawnerItem
    {
        public string CellDefineName { get; set; }
        public string CardDefineName { get; set; }
        public int Proportion { get; set; }
    }
}
