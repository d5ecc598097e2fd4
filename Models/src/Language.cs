/*
 * Holds the text content used for family log entries: creating, joining, leaving or being kicked
 * out of a family, opening a VIP family, identity changes and VIP expiry.
 */
namespace Models
{
    public class Language
    {
        public string CreateFamilyLogContent { get; set; }
        public string JoinFamilyLogContent { get; set; }
        public string LeaveFamilyLogContent { get; set; }
        public string KickedoutFamilyLogContent { get; set; }
        public string OpenVipFamilyLogContent { get; set; }
        public string ModifyFamilyIdentityLogContent { get; set; }
        public string VipFamilyExpiredLogContent { get; set; }
    }
}
