/*
 * Manages a panel of prop (skill) buttons in a line fight. It keeps one button per skill with a
 * click handler, plus one visual effect per skill. Clicks run through a small state machine: Init
 * registers six states, starts in Idle, builds buttons and effects from the initial skill list,
 * and subscribes to the fight controller's skill added/removed notifications, which UnInit removes
 * again. A prop clicked in Idle picks the next step from the skill's interface: fire at once, a
 * subclass hook for player targets, or cell selection. Outside clicks on players or cells advance
 * only from the matching choose state, and each fire state fires and returns to Idle.
 */
using System;
using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using AppCore.PropsSkills;
using AppCore.Utility;
using Common;
using Models;
using UnityEngine;

public abstract class BasePropsOperationPnl : MonoBehaviour
{
    /// <summary>
    /// Buttons keyed by skill Id; Init adds one for every skill passed in, while later additions
    /// only add buttons for the local user's skills.
    /// </summary>
    private Dictionary<long, BasePropsItem> _propsItems;
    /// <summary>
    /// Effects keyed by skill Id, kept for every skill regardless of owner.
    /// </summary>
    private Dictionary<long, SkillEffects.BaseSkillEffect> _skillsEffect;
    private StateMachine _stateMachine;
    private ISkillFire _fire;
    private ISkillFireToPlayer _fireToPlayer;
    private ISkillFireToCell _fireToCell;
    /// <summary>
    /// Set by a prop click in Idle and cleared when Idle is entered again; OnStateChanged
    /// dereferences it without a check, so the choose and fire states expect it to be set.
    /// </summary>
    private BasePropsItem _clickedProps;
    private CellItem _targetCellItem;
    private IFightController _fightController;
    private ILineFightView _fightView;
    
    protected string PropsItemRes { get; private set; }

    protected StateMachine StateMachine => _stateMachine;

    protected int TargetPlayerId { get; set; }

    /// <summary>
    /// Defaults to true but is always overwritten by Init before any button is created.
    /// </summary>
    private bool _responseLongPress = true;
    
    protected virtual void DoBeforeInit() { }

    protected virtual void DoInit() { }

    protected virtual void DoUnInit() { }

    protected abstract BasePropsItem[] GetPropsItems();

    protected virtual void DoHintUseProps(int autoCloseInterval) { }

    public void Init(IFightController fightController, ILineFightView fightView, SortedList<long, BasePropsSkill> skills,
        string propsItemRes, bool responseLongPress)
    {
        DoBeforeInit();

        _fightController = fightController;
        // The panel is only shown in props mode, but the rest of initialisation still runs either
        // way.
        gameObject.SetActive(fightController.Map.IsPropsMode);
        _fightView = fightView;
        
        PropsItemRes = propsItemRes;
        _responseLongPress = responseLongPress;
        
        _stateMachine = new StateMachine();
        _stateMachine.RegisterState(new IdleState(this));
        _stateMachine.RegisterState(new ChooseCellState(this));
        _stateMachine.RegisterState(new ChoosePlayerState(this));
        _stateMachine.RegisterState(new FireState(this));
        _stateMachine.RegisterState(new FireToPlayerState(this));
        _stateMachine.RegisterState(new FireToCellState(this));
        // Idle is entered before OnStateChanged is attached, so that handler does not see this
        // first transition; Idle.Enter copes with _clickedProps still being null.
        _stateMachine.ChangeState(IdleStateId);
        _stateMachine.OnStateChanged += OnStateChanged;

        // 8 is only an initial capacity, not a limit.
        _propsItems = new Dictionary<long, BasePropsItem>(8);
        _skillsEffect = new Dictionary<long, SkillEffects.BaseSkillEffect>(8);
        // The list key is ignored; skill.Id is used instead, and a repeated Id makes
        // Dictionary.Add throw.
        foreach (var (key, value) in skills)
        {
            var skill = value;
            AddSkillButton(skill);
            AddSkillEffect(skill);
        }

        // Subscribed after the initial skills are in place, so these handlers only deal with later
        // changes.
        fightController.OnNotifySkillAdded += OnSkillAdded;
        fightController.OnNotifySkillRemoved += OnSkillRemoved;

        DoInit();
    }

    public void UnInit()
    {
        // The subclass hook runs first, while buttons, effects and states still exist.
        DoUnInit();
        
        _fightController.OnNotifySkillRemoved -= OnSkillRemoved;
        _fightController.OnNotifySkillAdded -= OnSkillAdded;
        _stateMachine.OnStateChanged -= OnStateChanged;
        _stateMachine.ChangeStateToNull();
        // States that implement IDisposable are disposed; the lambda returns true for every state.
        _stateMachine.Foreach(state =>
        {
            if (state is IDisposable disposable)
            {
                disposable.Dispose();
            }

            return true;
        });
        _stateMachine.UnregisterAllStates();

        // Buttons are removed through the subclass's own item list rather than _propsItems, and
        // the dictionary is then cleared.
        foreach (var propsItem in GetPropsItems())
        {
            RemoveSkillButton(propsItem.Skill);
        }
        _propsItems.Clear();

        foreach (var (key, value) in _skillsEffect)
        {
            value.UnInit();
        }
        _skillsEffect.Clear();
    }

    protected abstract BasePropsItem AddSkillItem(long id, BasePropsSkill skill);
    
    private void AddSkillButton(BasePropsSkill skill)
    {
        // The subclass creates the visual item; the base class then binds the skill, the
        // long-press setting and the click handler, and registers it under skill.Id.
        var propsItem = AddSkillItem(skill.Id, skill);
        propsItem.SetSkill(skill);
        propsItem.ResponseLongPress(_responseLongPress);
        propsItem.OnPropsClickEvent += OnPropsClick;
        _propsItems.Add(skill.Id, propsItem);
    }

    private void AddSkillEffect(BasePropsSkill skill)
    {
        var skillEffect = SkillEffects.SkillsEffectFactory.CreateSkillEffect(skill);
        skillEffect.Init(_fightView);
        _skillsEffect.Add(skill.Id, skillEffect);
    }

    protected abstract void RemoveSkillItem(BasePropsItem item);
    
    private void RemoveSkillButton(BasePropsSkill skill)
    {
        if (_propsItems.TryGetValue(skill.Id, out var propsItem))
        {
            propsItem.OnPropsClickEvent -= OnPropsClick;
            propsItem.Clear();
            RemoveSkillItem(propsItem);
            _propsItems.Remove(skill.Id);
        }
    }

    private void OnSkillAdded(IFightController controller, BasePropsSkill skill)
    {
        // Only the local user's skills get a button, but every skill gets an effect.
        if (skill.SkillData.UserId == controller.MyContext.UserId)
        {
            AddSkillButton(skill);
        }
        AddSkillEffect(skill);
    }

    private void OnSkillRemoved(IFightController controller, BasePropsSkill skill)
    {
        if (skill.SkillData.UserId == controller.MyContext.UserId)
        {
            RemoveSkillButton(skill);
        }

        // TryGetValue makes removal of an unknown skill Id a no-op for effects, as
        // RemoveSkillButton does for buttons.
        if (_skillsEffect.TryGetValue(skill.Id, out var skillEffect))
        {
            skillEffect.UnInit();
            _skillsEffect.Remove(skill.Id);
        }
    }

    private void OnStateChanged(StateMachine stateMachine, State oldState, State curState)
    {
        // Idle is not handled here because IdleState.Enter hides the hint itself.
        switch (curState.Id)
        {
            case ChooseCellStateId:
            case ChoosePlayerStateId:
                _clickedProps.ShowChooseTargetHint(true);
                break;
            case FireStateId:
            case FireToPlayerStateId:
            case FireToCellStateId:
                _clickedProps.ShowChooseTargetHint(false);
                break;
        }
    }
    
    public void OnFireRsp(int errorCode, BasePropsSkill skill)
    {
        // On any non-success code nothing happens; on success the sound plays only if this panel
        // has a button for the skill.
        if (errorCode != (int) ErrorCode.Success)
        {
            return;
        }
        
        if (_propsItems.TryGetValue(skill.Id, out var propsItem))
        {
            propsItem.PlayerSoundEffect();
        }
    }
    
    public void OnClickPlayer(int userId)
    {
        // Player clicks are ignored unless a player target is being chosen; the id is stored
        // before the fire state reads it on Enter.
        if (_stateMachine.CurStateId == ChoosePlayerStateId)
        {
            TargetPlayerId = userId;
            _stateMachine.ChangeState(FireToPlayerStateId);
        }
    }

    public void OnClickLineCell(CellItem cellItem)
    {
        // Cell clicks are ignored unless a cell is being chosen.
        if (_stateMachine.CurStateId == ChooseCellStateId)
        {
            _targetCellItem = cellItem;
            _stateMachine.ChangeState(FireToCellStateId);
        }
    }
    
    private void OnPropsClick(BasePropsItem propsItem)
    {
        var skill = propsItem.Skill;
        // In Idle the skill's interface decides the flow; the switch takes the first matching
        // case, and a skill matching none leaves the state in Idle with _clickedProps set.
        if (_stateMachine.CurStateId == IdleStateId)
        {
            _clickedProps = propsItem;
            switch (skill)
            {
                case ISkillFire skillFire:
                    _fire = skillFire;
                    _stateMachine.ChangeState(FireStateId);
                    break;
                case ISkillFireToPlayer skillFireToPlayer:
                    _fireToPlayer = skillFireToPlayer;
                    // Player-targeted skills hand control to the subclass instead of changing
                    // state here.
                    OnFireToPlayerSkillClick();
                    break;
                case ISkillFireToCell skillFireToCell:
                    _fireToCell = skillFireToCell;
                    _stateMachine.ChangeState(ChooseCellStateId);
                    break;
            }
        }
        else
        {
            // Outside Idle any click cancels back to Idle. If prop A is choosing a cell and B is
            // clicked, A's hint is cleared and B is then handled as a fresh Idle click. Clicking A
            // again only cancels.
            var chooseAnother = _clickedProps != propsItem;
            _stateMachine.ChangeState(IdleStateId);
            if (chooseAnother)
            {
                OnPropsClick(propsItem);
            }
        }
    }
    
    protected abstract void OnFireToPlayerSkillClick();

    /// <summary>
    /// Nested so each state can reach the panel's private fields through PropsOperationPnl.
    /// </summary>
    private abstract class CustomState : State
    {
        protected BasePropsOperationPnl PropsOperationPnl { get; }

        protected CustomState(BasePropsOperationPnl propsOperationPnl, int id) : base(id)
        {
            PropsOperationPnl = propsOperationPnl;
        }
    }

    public const int IdleStateId = 1;
    private class IdleState : CustomState
    {
        public IdleState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl, IdleStateId)
        {
        }

        /// <summary>
        /// Resets every selection so the next prop click starts from nothing.
        /// </summary>
        public override void Enter()
        {
            PropsOperationPnl._clickedProps?.ShowChooseTargetHint(false);
            PropsOperationPnl._clickedProps = null;
            PropsOperationPnl._fire = null;
            PropsOperationPnl._fireToPlayer = null;
            PropsOperationPnl._fireToCell = null;
        }

        public override void Leave()
        {
        }
    }

    public const int ChooseCellStateId = 2;
    private class ChooseCellState : CustomState
    {
        public ChooseCellState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl, ChooseCellStateId)
        {
        }

        public override void Enter()
        {
        }

        public override void Leave()
        {
        }
    }

    public const int ChoosePlayerStateId = 3;
    private class ChoosePlayerState : CustomState
    {
        public ChoosePlayerState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl, ChoosePlayerStateId)
        {
        }

        public override void Enter()
        {
        }

        public override void Leave()
        {
        }
    }

    public const int FireStateId = 4;
    private class FireState : CustomState
    {
        public FireState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl, FireStateId)
        {
        }

        public override void Enter()
        {
            // Fires immediately on entry, shows a hint for the returned error code, and then goes
            // straight back to Idle; Leave runs as part of that change and drops the skill
            // reference.
            HintUtility.ShowHintAtErrorCode(PropsOperationPnl._fire.Fire());
            PropsOperationPnl._stateMachine.ChangeState(IdleStateId);
        }

        public override void Leave()
        {
            PropsOperationPnl._fire = null;
        }
    }

    public const int FireToPlayerStateId = 5;
    private class FireToPlayerState : CustomState
    {
        public FireToPlayerState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl,
            FireToPlayerStateId)
        {
        }

        public override void Enter()
        {
            HintUtility.ShowHintAtErrorCode(
                PropsOperationPnl._fireToPlayer.Fire(PropsOperationPnl.TargetPlayerId));
            PropsOperationPnl._stateMachine.ChangeState(IdleStateId);
        }

        public override void Leave()
        {
            PropsOperationPnl._fireToPlayer = null;
        }
    }

    public const int FireToCellStateId = 6;
    private class FireToCellState : CustomState
    {
        public FireToCellState(BasePropsOperationPnl propsOperationPnl) : base(propsOperationPnl, FireToCellStateId)
        {
        }

        public override void Enter()
        {
            var fireToCell = PropsOperationPnl._fireToCell;
            // The cell id is copied into a local because Fire takes it by ref.
            var cellId = PropsOperationPnl._targetCellItem.CellData.Id;
            HintUtility.ShowHintAtErrorCode(
                fireToCell.Fire(ref cellId));
            PropsOperationPnl._stateMachine.ChangeState(IdleStateId);
        }

        public override void Leave()
        {
            PropsOperationPnl._fireToCell = null;
        }
    }

    /// <summary>
    /// Public entry point that forwards to the subclass hook; the base class does nothing with the
    /// interval.
    /// </summary>
    public void HintUseProps(int autoCloseInterval)
    {
        DoHintUseProps(autoCloseInterval);
    }
}
