using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The last stand's attack modes, a toggle each (Random, Hunt, Bully, Counter): a toggle turned on
/// asks the controller for its mode, and the toggle of my mode is shown on.
/// </summary>
public class AttackModePnl : MonoBehaviour
{
    [SerializeField] private Toggle[] _modeToggles;

    private LastStandFightController _controller;

    public void Init(LastStandFightController controller)
    {
        this._controller = controller;
        controller.OnChangedAttackModeRsp += this.OnChangedAttackModeRsp;
        controller.OnNotifyAttackModeChanged += this.OnNotifyAttackModeChanged;
        this.ShowMyMode();
    }

    public void UnInit(LastStandFightController controller)
    {
        controller.OnChangedAttackModeRsp -= this.OnChangedAttackModeRsp;
        controller.OnNotifyAttackModeChanged -= this.OnNotifyAttackModeChanged;
    }

    /// <summary>
    /// A mode's toggle changed (mode: a LastStandAttackMode value).
    /// </summary>
    public void OnClickAttackMode(int mode)
    {
        HintUtility.ShowHintAtErrorCode(this._controller.ChangedAttackMode((LastStandAttackMode)mode));
    }

    private void OnChangedAttackModeRsp(LastStandFightController controller, int errorCode, LastStandAttackMode mode)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
        this.ShowMyMode();
    }

    private void OnNotifyAttackModeChanged(LastStandFightController controller, LastStandAttackMode mode)
    {
        this.ShowMyMode();
    }

    private void ShowMyMode()
    {
        var mode = ((LastStandModeFightContext)this._controller.MyContext).AttackMode;
        for (var i = 0; i < this._modeToggles.Length; i++)
        {
            this._modeToggles[i].SetIsOnWithoutNotify((int)mode == i + 1);
        }
    }
}
