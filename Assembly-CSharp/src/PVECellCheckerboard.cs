/*
 * Drives a player's checkerboard in player-versus-environment fights: it extends the base
 * checkerboard with a max-combo label and a floating combo message, and ties whether cells accept
 * input to the fight controller's state. Init subscribes to the controller's state-change event
 * and UnInit unsubscribes, so the two must be called in pairs.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using MessagePack;

using Common;
using AppCore;
using AppCore.Controllers;
using Newtonsoft.Json;

public class PVECellCheckerboard : CellCheckerboard
{

    [SerializeField]
    FloatingText floatingText;

    [Space]
    [SerializeField]
    Text maxComboText;

    public override void Init(Models.Interface.IFightContext context, Models.Interface.ILineGrid lineGrid, bool isSelf, bool isSpectate, Models.GameType gameType)
    {
        base.Init(context, lineGrid, isSelf, isSpectate, gameType);
        // The label is filled once here and refreshed again each time combo info is updated.
        maxComboText.text = FightContext.MaxComboCount.ToString();
        var fightCtrller = FightManager.Instance.Controller;
        if (fightCtrller != null)
        {
            fightCtrller.OnNotifyStateChanged += FightCtrller_OnNotifyStateChanged;
            // Calling the handler with the current state as both old and new sets operability
            // right away instead of waiting for the first state change.
            FightCtrller_OnNotifyStateChanged(fightCtrller, fightCtrller.StateId, fightCtrller.StateId);
        }
        else
        {
            // Without a fight controller, only the player's own board is operable.
            CellCtrller.Operable = isSelf;
        }
    }

    public override void UnInit()
    {
        var fightCtrller = FightManager.Instance.Controller;
        if (fightCtrller != null)
        {
            // Unsubscribing before base teardown stops later state changes from reaching this
            // board after UnInit.
            fightCtrller.OnNotifyStateChanged -= FightCtrller_OnNotifyStateChanged;
        }
        base.UnInit();
    }

    public override void UpdateComboInfoAndTotalValidCellsCount(bool showComboFloatingText, long endCellId)
    {
        maxComboText.text = FightContext.MaxComboCount.ToString();
        base.UpdateComboInfoAndTotalValidCellsCount(showComboFloatingText, endCellId);
    }

    protected override void DoShowComboEffect(int comboCount, int maxComboCount, long endCellId)
    {
        // The denominator comes from FightContext rather than the maxComboCount argument; with
        // comboCount 3 and MaxComboCount 7 it shows the Combo label followed by 3/7.
        floatingText.Show(string.Format("{0} {1}/{2}", Language.Combo, comboCount, FightContext.MaxComboCount));
    }

    private void FightCtrller_OnNotifyStateChanged(IFightController fightController, int oldStateId, int newStateId)
    {
        CellCtrller.Operable = false;
        switch (newStateId)
        {
            // Cells are operable in every state except 1, 9 and 10.
            case 1:
                CellCtrller.Operable = false;
                break;
            case 9:
                CellCtrller.Operable = false;
                break;
            case 10:
                CellCtrller.Operable = false;
                // State 10 additionally halts all coroutines running on this board.
                StopAllCoroutines();
                break;
            default:
                CellCtrller.Operable = true;
                break;
        }
    }
}
