using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using SkillsEffects.EffectDuration;
using UnityEngine;

/// <summary>
/// Base of the line fight views: the boards by user id, the skill panel, the ready countdown and
/// the effect durations. The subclasses call InitSkills, EnterFight, FightStart and LeaveFight as
/// their fight goes on; DoClear runs on every close.
/// </summary>
public abstract class BaseLineFightView : UIBaseView, ILineFightView
{
    [SerializeField]
    protected BasePropsOperationPnl skillOperationPnl;

    [SerializeField]
    protected FightingCountdown fightReadyCountdown;

    [SerializeField]
    protected AudioClip endSound;

    private bool _skillsInited;

    protected Dictionary<int, CellCheckerboard> CellCheckerboards { get; } = new Dictionary<int, CellCheckerboard>();

    public Transform Transform => this.transform;

    public abstract CellCheckerboard MyCheckerboard { get; }

    public EffectDurationManager EffectDurationManager { get; } = new EffectDurationManager();

    public virtual bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status)
    {
        status = null;
        return false;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        this.EffectDurationManager.Init();
    }

    protected override void DoCloseStart()
    {
        this.DoClear();
        this.EffectDurationManager.UnInit();
        base.DoCloseStart();
    }

    /// <summary>
    /// May run twice for one fight (before the quit notice and on close).
    /// </summary>
    protected virtual void DoClear()
    {
    }

    protected virtual void DoOnEnterFight(IFightController fightController)
    {
    }

    protected void InitSkills(IFightController fightController, string itemResPath, bool responseLongPress = true)
    {
        this.skillOperationPnl.Init(fightController, this, fightController.MyPropsSkills, itemResPath, responseLongPress);
        this._skillsInited = true;
    }

    protected void UnInitSkills()
    {
        if (this._skillsInited)
        {
            this._skillsInited = false;
            this.skillOperationPnl.UnInit();
        }
    }

    protected void EnterFight(IFightController fightController)
    {
        this.DoOnEnterFight(fightController);
    }

    protected void FightStart(IFightController fightController)
    {
        this.fightReadyCountdown.Stop();
    }

    protected void LeaveFight(IFightController fightController)
    {
        this.fightReadyCountdown.Stop();
    }
}
