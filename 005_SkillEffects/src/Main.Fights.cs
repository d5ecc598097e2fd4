using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// The fight views open when a fight starts or is returned to: the view bound to the controller
/// FightManager built for the map.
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
    }

    private static void ShowFightView(IFightController controller)
    {
        Waiting.Hide();
        if (controller is TraditionalPVPFightController)
        {
            // A contest's fight has its own view, with the contest's ranks.
            UIViewManager.ShowView(controller.Map.GameMode == GameMode.Contest ? LineContestFightView.VIEW_NAME : LinePVPFightView.VIEW_NAME);
        }
    }
}
