using AppCore;
using Common;

/// <summary>
/// The friend notices no screen waits for: a friend whose intimacy level gives an online hint is
/// announced when he comes online.
/// </summary>
public static partial class Main
{
    private static void StartFriends()
    {
        Singleton<FriendManager>.Instance.OnNotifyFriendOnlineHint += (sender, friend) => HintUtility.ShowHint(string.Format(Language.FriendOnLineHint, friend.Info.NickName));
    }
}
