/*
 * Data record pairing a day count with an icon and award names.
 */
namespace Models
{
    public class AccSignedinAward
    {
        public int Days { get; set; }
        public string Icon { get; set; }
        public string[] Awards { get; set; }
    }
}
