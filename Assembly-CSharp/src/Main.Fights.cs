using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// The fight views open when a fight starts or is returned to (after each entry into the game,
/// the player returns to the fight he is still in): the view bound to the controller FightManager
/// built for the map; a refused start shows its hint.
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
        if (controller is GuidePVPFightController)
        {
            UIViewManager.ShowView(UIGuideFightView.VIEW_NAME);
        }
        else if (controller is TraditionalPVPFightController)
        {
            // A contest's fight has its own view, with the contest's ranks. A view left open by a
            // dropped connection listens to the stopped controller: it opens anew on the returned one.
            var view = controller.Map.GameMode == GameMode.Contest ? LineContestFightView.VIEW_NAME : LinePVPFightView.VIEW_NAME;
            UIViewManager.HidView(view);
            UIViewManager.ShowView(view);
        }
        else if (controller is PVEFightController)
        {
            UIViewManager.ShowView(LinePVEFightV2View.VIEW_NAME);
        }
        else if (controller is LastStandFightController)
        {
            UIViewManager.HidView(LineLastStandFightView.VIEW_NAME);
            UIViewManager.ShowView(LineLastStandFightView.VIEW_NAME);
        }
    }
}
