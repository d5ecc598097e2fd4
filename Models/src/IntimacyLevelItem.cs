/*
 * One row of the intimacy level table: the intimacy threshold for a level, plus its icon, two
 * additions, online hint flag, title and help text.
 */
namespace Models
{
    public class IntimacyLevelItem
    {
        public int ThresholdIntimacy { get; set; }
        public int Level { get; set; }
        public string Icon { get; set; }
        public int FightAddition { get; set; }
        public int GivePowerAddition { get; set; }
        public bool HasFriendOnlineHint { get; set; }
        public string Title { get; set; }
        public string Help { get; set; }
    }
}
