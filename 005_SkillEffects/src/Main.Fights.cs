using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// The fight views open when a fight starts or is returned to (after each entry into the game,
/// the player returns to the fight he is still in): the view bound to the controller FightManager
/// built for the map.
/// </summary>
public static partial class Main
{
    private static void StartFights()
    {
        var fights = Singleton<FightManager>.Instance;
        fights.OnNotifyStartFight += sender => ShowFightView(sender.Controller);
        fights.OnReturnFight += (sender, errorCode) =>
        {
            if (errorCode == ErrorCode.Success)
            {
                ShowFightView(sender.Controller);
            }
        };
        Singleton<PlayerController>.Instance.OnEnterGame += (sender, errorCode) =>
        {
            if (errorCode == ErrorCode.Success)
            {
                fights.ReturnFight();
            }
        };
    }

    private static void ShowFightView(IFightController controller)
    {
        Waiting.Hide();
        if (controller is TraditionalPVPFightController)
        {
            // A view left open by a dropped connection listens to the stopped controller: it opens
            // anew on the returned one.
            UIViewManager.HidView(LinePVPFightView.VIEW_NAME);
            UIViewManager.ShowView(LinePVPFightView.VIEW_NAME);
        }
        else if (controller is LastStandFightController)
        {
            UIViewManager.HidView(LineLastStandFightView.VIEW_NAME);
            UIViewManager.ShowView(LineLastStandFightView.VIEW_NAME);
        }
    }
}
