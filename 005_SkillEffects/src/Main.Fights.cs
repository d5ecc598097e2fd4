using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// The fight views open when a fight starts or is returned to: the view bound to the controller
/// FightManager built for the map; a refused start shows its hint.
/// </summary>
public static partial class Main
{
    private static void StartFights()
    {
        var fights = Singleton<FightManager>.Instance;
        // A start the server refuses (a PVE level's power, say) ends the wait with its hint.
        fights.OnStartFight += (sender, errorCode, mapName) =>
        {
            if (errorCode != ErrorCode.Success)
            {
                Waiting.Hide();
                HintUtility.ShowHintAtErrorCode(errorCode);
            }
        };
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
            UIViewManager.ShowView(LinePVPFightView.VIEW_NAME);
        }
        else if (controller is PVEFightController)
        {
            UIViewManager.ShowView(LinePVEFightV2View.VIEW_NAME);
        }
    }
}
