/*
 * Complaint reasons from Cheat at zero to Image; adding new members at the end keeps existing
 * numeric values stable.
 */
namespace Models
{
    public enum ComplainReason
    {
        Cheat,
        UseBug,
        AbusePlayers,
        AdMessageHarass,
        Advice,
        ReportBug,
        NetworkReconnect,
        FightMatch,
        Map,
        Settle,
        Other,
        Image,
    }
}
