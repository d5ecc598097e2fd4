/*
 * Preview data for one VIP level: growth threshold, daily diamonds, two award names and a service
 * entry.
 */
namespace Models
{
    public class VipUpPreviewItem
    {
        public int Level { get; set; }
        public int ThresholdGrowth { get; set; }
        public int DailyDiamond { get; set; }
        public string Award1 { get; set; }
        public string Award2 { get; set; }
        public string Service { get; set; }
    }
}
