/*
 * A score threshold paired with the grid files it unlocks.
 */
namespace Models
{
    public class LineGridRange
    {
        public string[] LineGridFiles { get; set; }

        public int Score { get; set; }
    }
}
