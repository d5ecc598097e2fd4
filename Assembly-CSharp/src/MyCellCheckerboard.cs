/*
 * Wraps my own board. On top of the base board it keeps the max combo text current and ties cell
 * operability to the fight state. Init subscribes to the controller's state changes and applies
 * the current state immediately. UnInit removes that subscription before the base teardown. With
 * no controller, operability simply follows isSelf.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自己棋盘的封装类
/// </summary>
public class MyCellCheckerboard : CellCheckerboard
{
    #region Serialized Fields

    [SerializeField]
    private FloatingText floatingText;
    [SerializeField]
    private PvpCombEffect pvpCombEffect;

    [Space]
    [SerializeField]
    private Text maxComboText;

    #endregion

    #region Public & Protected Methods Override

    public override void Init(IFightContext context, ILineGrid lineGrid, bool isSelf, bool isSpectate, GameType gameType)
    {
        base.Init(context, lineGrid, isSelf, isSpectate, gameType);
        // The text is filled after the base init, because it reads FightContext, which base.Init
        // sets up.
        this.maxComboText.text = this.FightContext.MaxComboCount.ToString();
        IFightController ctrller = Singleton<FightManager>.Instance.Controller;
        if (ctrller != null)
        {
            ctrller.OnNotifyStateChanged += this.FightCtrller_OnNotifyStateChanged;
            // Applying the current state right away means a board built mid-fight starts with the
            // correct operability.
            this.FightCtrller_OnNotifyStateChanged(ctrller, ctrller.StateId, ctrller.StateId);
        }
        else
        {
            this.CellCtrller.Operable = isSelf;
        }
    }

    public override void UnInit()
    {
        IFightController ctrller = Singleton<FightManager>.Instance.Controller;
        if (ctrller != null)
        {
            ctrller.OnNotifyStateChanged -= this.FightCtrller_OnNotifyStateChanged;
        }
        base.UnInit();
    }

    public override void UpdateComboInfoAndTotalValidCellsCount(bool showComboFloatingText, long endCellId)
    {
        // The max combo text is refreshed before the base update runs.
        this.maxComboText.text = this.FightContext.MaxComboCount.ToString();
        base.UpdateComboInfoAndTotalValidCellsCount(showComboFloatingText, endCellId);
    }

    protected override void DoShowComboEffect(int comboCount, int maxComboCount, long endCellId)
    {
        // The combo effect is placed at the on-screen cell that ended the combo: the cell id maps
        // to a line point, which maps to that cell's item.
        LinePoint lp = this.LineGrid.GetCell(endCellId).LinePoint;
        CellItem cellItem = this.CellCtrller.GetCellItemUI(lp);
        this.pvpCombEffect.Show(comboCount, maxComboCount, cellItem.transform.position);
    }

    private void FightCtrller_OnNotifyStateChanged(IFightController fightController, int oldStateId, int newStateId)
    {
        // The board defaults to locked, so every state not listed below, such as battle end,
        // settle or standby, leaves it non-operable.
        this.CellCtrller.Operable = false;
        switch (newStateId)
        {
            case PVPFightStateId.ReadyBattleState:
                this.CellCtrller.Operable = false;
                break;
            case PVPFightStateId.RelaxedBattlingState:
            case PVPFightStateId.SeriousBattlingState:
            case PVPFightStateId.LastStandSpawnState:
                this.CellCtrller.Operable = true;
                break;
            case PVPFightStateId.BattleendState:
                // At battle end, coroutines still running on this board are stopped.
                this.StopAllCoroutines();
                break;
        }
    }

    #endregion
}
