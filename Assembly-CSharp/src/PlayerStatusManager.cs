/*
 * Builds and owns the status bars shown during a PVP fight. The local player has one fixed bar,
 * and every other participant gets a pooled bar keyed by user id. Init picks the solo or team
 * background, subscribes to controller events, and adds teammates before opponents, so teammates
 * come first in the layout. UnInit must run before the view goes away: it unsubscribes, frees the
 * pooled bars and empties the dictionary. Battle-completion and skill-fire notifications reach the
 * matching bar through that dictionary.
 */
using System;
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using AppCore.PropsSkills;
using AppCore.Utility;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatusManager : MonoBehaviour
{
    [SerializeField]
    private LayoutGroup _layout;
    [SerializeField]
    private FightPlayerStatus _myStatus;
    [SerializeField]
    private Image _soloBgp;
    [SerializeField]
    private Image _3v3Bgp;
    
    /// <summary>
    /// Keyed by UserId. Dictionary.Add throws if two contexts share a user id. The 6 is only the
    /// initial capacity.
    /// </summary>
    private readonly Dictionary<long, FightPlayerStatus> _otherPlayerStatuses = new Dictionary<long, FightPlayerStatus>(6);

    /// <summary>
    /// Raised when any other player's bar is clicked, and passes on that bar's context.
    /// </summary>
    public event Action<IFightContext> OnOtherPlayerClickEvent;
    

    public void Init(IFightController fightController, SkillsEffects.EffectDuration.EffectDurationManager effectDurationManager, bool responseLongPress)
    {
        _3v3Bgp.gameObject.SetActive(fightController.Map.IsTeamMode);
        _soloBgp.gameObject.SetActive(!fightController.Map.IsTeamMode);
        fightController.OnPlayerCompleteBattle += FightController_OnPlayerCompleteBattle;
        fightController.OnNotifyFireSkill += FightController_OnNotifyFireSkill;
        var isTeamMode = fightController.Map.IsTeamMode;
        _myStatus.Init((PVPFightContext)fightController.MyContext, effectDurationManager, isTeamMode, true);
        _myStatus.ResponseLongPress(responseLongPress);
        // Clear only drops references. Bars from an earlier Init are freed by UnInit, so run
        // UnInit before calling Init again.
        _otherPlayerStatuses.Clear();
        // First pass handles teammates: same Union, not the local context, with true as the last
        // Init argument. The opponent pass below passes false.
        foreach(var (_, fightContext) in fightController.Contexts)
        {
            if (fightController.MyContext != fightContext && fightController.MyContext.Union == fightContext.Union)
            {
                var status = AddOtherPlayerStatus(fightContext);
                status.Init((PVPFightContext)fightContext, effectDurationManager, isTeamMode, true);
                status.ResponseLongPress(responseLongPress);
                status.OnClick += OnOtherPlayerClick;
                _otherPlayerStatuses.Add(fightContext.UserId, status);
            }
        }

        // Second pass handles opponents in other unions. They are added after teammates, so they
        // follow them in the layout.
        foreach (var (_, fightContext) in fightController.Contexts)
        {
            if (fightController.MyContext != fightContext && fightController.MyContext.Union != fightContext.Union)
            {
                var status = AddOtherPlayerStatus(fightContext);
                status.Init((PVPFightContext)fightContext, effectDurationManager, isTeamMode, false);
                status.ResponseLongPress(responseLongPress);
                status.OnClick += OnOtherPlayerClick;
                _otherPlayerStatuses.Add(fightContext.UserId, status);
            }
        }
        
    }

    public void UnInit()
    {
        // Reads the controller from FightManager, not the one given to Init. If that controller is
        // already null, the handlers stay attached to whatever controller they were on.
        var controller = Singleton<FightManager>.Instance.Controller;
        if (controller != null)
        {
            controller.OnPlayerCompleteBattle -= FightController_OnPlayerCompleteBattle;
            controller.OnNotifyFireSkill -= FightController_OnNotifyFireSkill;
        }
        _myStatus.UnInit();
        foreach(var (_, status) in _otherPlayerStatuses)
        {
            // Detached from the layout before being freed, so the pooled object no longer sits
            // under this UI.
            status.transform.SetParent(null);
            status.OnClick -= OnOtherPlayerClick;
            status.UnInit();
            GameObjectPool.Free(status.gameObject);
        }
        _otherPlayerStatuses.Clear();
    }

    /// <summary>
    /// 获取角色对应的状态栏
    /// </summary>
    public bool GetPlayerStatus(int userId, out FightPlayerStatus status)
    {
        // Other players are checked first, then the local bar. The int userId widens to the
        // dictionary's long key.
        if (_otherPlayerStatuses.TryGetValue(userId, out status)) return true;
        if (_myStatus.FightContext.UserId == userId)
        {
            status = _myStatus;
            return true;
        }
        return false;
    }

    private FightPlayerStatus AddOtherPlayerStatus(IFightContext fightContext)
    {
        // Each call takes a bar from the pool and parents it last under the layout. Scale and
        // position are reset so values from earlier use do not carry over.
        var go = GameObjectPool.Allocate("Views/Fight/Player Status");
        var status = go.GetComponent<FightPlayerStatus>();
        go.transform.SetParent(_layout.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return status;
    }

    private void OnOtherPlayerClick(IFightContext context)
    {
        OnOtherPlayerClickEvent?.Invoke(context);
    }
    

    private void FightController_OnPlayerCompleteBattle(IFightController fightController, IFightContext context)
    {
        // Only other players' bars are marked. Completion by the local player is ignored here.
        if (_otherPlayerStatuses.TryGetValue(context.UserId, out var status))
        {
            status.SetCompleteStatus(true);
        }
    }
    
    private void FightController_OnNotifyFireSkill(IFightController fightController, BasePropsSkill skill, IFightContext attacker, IFightContext target)
    {
        var myUserId = fightController.MyContext.UserId;
        // Only skills the local player fires at someone else mark the target bar. Duration is
        // divided by 1000 before the call, so 3000 becomes 3.0.
        if (attacker.UserId == myUserId && target.UserId != myUserId)
        {
            if(_otherPlayerStatuses.TryGetValue(target.UserId, out var status))
            {
                status.Aimed(skill.Define.Duration / 1000f);
            }
        }
    }
}
