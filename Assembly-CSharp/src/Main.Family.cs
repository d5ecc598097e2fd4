using AppCore;
using Common;

/// <summary>
/// The family system messages no screen waits for: a member opening the family VIP, and the
/// family VIP running out, shown as hints.
/// </summary>
public static partial class Main
{
    private static void StartFamily()
    {
        var families = Singleton<FamilyManager>.Instance;
        families.OnSystemMessageOpenFamilyVip += (sender, memberId, nickName, days) => HintUtility.ShowHint(string.Format(Language.FamilyMemberOpenFamilyVip, nickName, days));
        families.OnSystemMessageFamilyVipExpired += sender => HintUtility.ShowHint(Language.FamilyVipExpired);
    }
}
