/*
 * Lays out and drives the player panels for a last-stand fight. Init puts the local player's
 * context on the dedicated panel and gives each other context, in controller enumeration order,
 * the next slot of the other-panel array. It indexes panels by user id and subscribes to the
 * controller's player-out, launch-attack and attack-target notifications. Attack-addition and
 * hunt-target changes on the local panel feed the cannon and the hunt markers on all panels.
 * Attack indicators are pooled line renderers parented under one transform, rebuilt in full on
 * each target change and freed on UnInit, which also reverses these subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using AppCore.Utility;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class LastStandPlayerStatusManager : MonoBehaviour
{
    [SerializeField]
    private LastStandPlayerStatus _myPlayerStatus;
    
    [SerializeField]
    private LastStandCannon _lastStandCannon;

    /// <summary>
    /// Needs at least one slot for each non-local context, or Init indexes past the end of the
    /// array.
    /// </summary>
    [SerializeField]
    private LastStandPlayerStatus[] _otherPlayerStatus;
    
    /// <summary>
    /// 自己角色指示线的父节点
    /// </summary>
    [SerializeField]
    private Transform _attackIndicators;
    
    /// <summary>
    /// 攻击指向资源路径
    /// </summary>
    [SerializeField]
    private string _attackIndicatorResPath;

    /// <summary>
    /// 其他玩家的状态
    /// </summary>
    private Dictionary<int, LastStandPlayerStatus> _playerStatuses = new Dictionary<int, LastStandPlayerStatus>();

    private LastStandFightController _lastStandFightController;

    public event Action<IFightContext> OnOtherPlayerClickEvent;

    /// <summary>
    /// 隐藏玩家
    /// </summary>
    public void HideAll()
    {
        _myPlayerStatus.gameObject.SetActive(false);
        foreach (var otherStatus in _otherPlayerStatus)
        {
            otherStatus.gameObject.SetActive(false);
        }
    }

    public void Init(LastStandFightController fightController)
    {
        _lastStandFightController = fightController;
        _lastStandCannon.Reset();
        // Cleared before refilling, because Add below throws on a duplicate user id.
        _playerStatuses.Clear();

        //先隐藏所有玩家
        foreach (var others in _otherPlayerStatus)
        {
            // Unused slots stay active but show no avatar or name. Only HideAll deactivates them.
            others.SetEmpty();
        }

        var myFightContext = (LastStandModeFightContext) _lastStandFightController.MyContext;

        int index = 0;

        foreach (var (userId, fightContext) in _lastStandFightController.Contexts)
        {
            var lastStandModeFightContext = (LastStandModeFightContext) fightContext;

            LastStandPlayerStatus status;
            if (userId == _lastStandFightController.MyContext.UserId)
            {
                status = _myPlayerStatus;
                // Seeds the cannon with the current addition. Later changes arrive through
                // OnMyATKAdditionChanged.
                _lastStandCannon.SetATKAddition(lastStandModeFightContext.ATKAddition);
                status.OnATKAdditionChanged += OnMyATKAdditionChanged;
                status.OnHuntTargetUnionChanged += OnMyHuntTargetUnionChanged;
            }
            else
            {
                status = _otherPlayerStatus[index++];
            }
                        
            status.gameObject.SetActive(true);
            status.Init(lastStandModeFightContext, fightController);
            // Defeat is judged from the local player's DefeatedUnionsId, not from the panel's own
            // context.
            if (myFightContext.DefeatedUnionsId.Contains(lastStandModeFightContext.Union))
            {
                status.SetDefeated();
            }

            _playerStatuses.Add(lastStandModeFightContext.UserId, status);
        }

        RefreshHuntPlayer(myFightContext.HuntTargetUnion);
        RefreshAttackIndicator(myFightContext.AttackTargetsUnion);
        
        fightController.OnNotifyPlayerOut += FightController_OnNotifyPlayerOut;
        fightController.OnNotifyLastStandLaunchAttack += FightController_OnNotifyLastStandLaunchAttack;
        fightController.OnNotifyAttackTargetsChanged += FightController_OnNotifyAttackTargetsChanged;
    }

    public void UnInit()
    {
        _lastStandFightController.OnNotifyPlayerOut -= FightController_OnNotifyPlayerOut;
        _lastStandFightController.OnNotifyLastStandLaunchAttack -= FightController_OnNotifyLastStandLaunchAttack;
        _lastStandFightController.OnNotifyAttackTargetsChanged -= FightController_OnNotifyAttackTargetsChanged;
        
        foreach (var (k, v) in _playerStatuses)
        {
            v.UnInit();
        }
        
        _playerStatuses.Clear();
        
        _myPlayerStatus.OnATKAdditionChanged -= OnMyATKAdditionChanged;
        _myPlayerStatus.OnHuntTargetUnionChanged -= OnMyHuntTargetUnionChanged;
        _myPlayerStatus.UnInit();

        // Each child is detached before it is freed, so childCount drops and the loop ends. Index
        // 0 is always valid while any child remains.
        while (_attackIndicators.childCount > 0)
        {
            var indicator = _attackIndicators.GetChild(0);
            indicator.SetParent(null);
            GameObjectPool.Free(indicator.gameObject);
        }
    }
    
    public bool GetPlayerStatus(int userId,out LastStandPlayerStatus status)
    {
        return _playerStatuses.TryGetValue(userId, out status);
    }

    /// <summary>
    /// Draws one line from the local FirePoint to the FireHit of each panel whose context union is
    /// a target. Several users sharing a targeted union each get a line. A target that is the local
    /// user is logged as an error but is still drawn.
    /// </summary>
    private void RefreshAttackIndicator(List<int> targets)
    {
        while (_attackIndicators.childCount > 0)
        {
            var indicator = _attackIndicators.GetChild(0);
            indicator.SetParent(null);
            GameObjectPool.Free(indicator.gameObject);
        }

        foreach (var targetUnion in targets)
        {
            foreach (var (userId, fightContext) in _lastStandFightController.Contexts)
            {
                if (fightContext.Union == targetUnion)
                {
                    if (_playerStatuses.TryGetValue(userId, out var status))
                    {
                        if (userId == PlayerManager.MyUserId)
                        {
                            Debug.LogError("Attack Target Is Self");
                        }
                        
                        // Allocated without a parent, given two points, and then placed under
                        // _attackIndicators so the next refresh or UnInit frees it.
                        var lineRenderer = GameObjectPool.Allocate(_attackIndicatorResPath, null)
                            .GetComponent<LineRenderer>();
                        lineRenderer.positionCount = 2;
                        lineRenderer.SetPosition(0, _myPlayerStatus.EffectParam.FirePoint.position);
                        lineRenderer.SetPosition(1, status.EffectParam.FireHit.position);
                        lineRenderer.transform.SetParent(_attackIndicators);
                    }
                }
            }
        }
    }

    private void FightController_OnNotifyPlayerOut(LastStandFightController fightController, LastStandModeFightContext outPlayer, List<int> attackersId)
    {
        // Fades the out player's panel. It is marked defeated only when the local context lists
        // that player's union as defeated.
        if (_playerStatuses.TryGetValue(outPlayer.UserId, out var status))
        {
            status.OnQuiteFight();
            var myFightContext = (LastStandModeFightContext) _lastStandFightController.MyContext;
            if (myFightContext.DefeatedUnionsId.Contains(outPlayer.Union))
            {
                status.SetDefeated();
            }
        }
    }

    private void FightController_OnNotifyLastStandLaunchAttack(LastStandFightController fightController, int attacker, List<int> targets)
    {
        // Only attacks launched by the local player fire the cannon.
        if (attacker == fightController.MyContext.UserId)
        {
            // The pooled list goes back to the pool in finally, even if Fire throws, so Fire must
            // be done with it before returning.
            var list = ListPool<Vector3>.Instance.Rent();
            try
            {
                foreach (var t in targets)
                {
                    foreach (var (_, status) in _playerStatuses)
                    {
                        // Every panel in the target union adds a hit position. A union listed
                        // twice in targets adds its positions twice.
                        if (status.GetUnion() == t)
                        {
                            list.Add(status.EffectParam.FireHit.position);
                        }
                    }
                }
            
                _lastStandCannon.Fire(list);
            }
            finally
            {
                ListPool<Vector3>.Instance.Return(list);
            }
        }
    }

    private void FightController_OnNotifyAttackTargetsChanged(LastStandFightController controller, int attacker,
        List<int> oldTargetsUnion, List<int> targets)
    {
        // Only the local player's target changes redraw the indicators, because lines always start
        // at the local FirePoint.
        if (attacker == controller.MyContext.UserId)
        {
            RefreshAttackIndicator(targets);
        }
    }

    private void OnMyATKAdditionChanged(LastStandModeFightContext fightContext, float ATKAddition)
    {
        _lastStandCannon.SetATKAddition(ATKAddition);
    }
    
    private void OnMyHuntTargetUnionChanged(LastStandModeFightContext fightContext, int union)
    {
        RefreshHuntPlayer(union);
    }

    /// <summary>
    /// Exactly the panels whose union equals the hunt target get the marker, and all others are
    /// cleared. SetHuntPlayer still hides the marker for players who are out.
    /// </summary>
    private void RefreshHuntPlayer(int union)
    {
        foreach (var (k,v) in _playerStatuses)
        {
            if (v.GetUnion() == union)
            {
                v.SetHuntPlayer(true);
            }
            else
            {
                v.SetHuntPlayer(false);
            }
        }
    }
}
