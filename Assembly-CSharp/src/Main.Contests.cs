using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// A contest registration outlives the connection: each entry into the game restores the one the
/// server kept (a player registered for none is answered with an error: nothing to restore). It is
/// asked for before the fight the player is still in, whose contest fight view reads it.
/// </summary>
public static partial class Main
{
    private static void StartContests()
    {
        Singleton<PlayerController>.Instance.OnEnterGame += (sender, errorCode) =>
        {
            if (errorCode == ErrorCode.Success)
            {
                Singleton<ContestManager>.Instance.ResotreRegisteredContest();
            }
        };
    }
}
