/*
 * Displays one player's panel in the last-stand fight: avatar, nickname, an attack-addition slider
 * with an animation chosen by threshold, a danger slider fed by the player's line grid, a defeated
 * label and a hunt marker. Init binds the panel to a fight context and subscribes to its
 * PropertyChanged and, when the controller has a grid for the player's union, to that grid's
 * cell-count event. UnInit removes both. Changes to ATKAddition and HuntTargetUnion are re-raised
 * through OnATKAdditionChanged and OnHuntTargetUnionChanged so an owner can react. A player who is
 * out is faded and plays no attack-addition animation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using AppCore.Utility;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

// 乱斗模式玩家状态
public class LastStandPlayerStatus : MonoBehaviour, IFightPlayerStatus
{
    [SerializeField]
    private PropsEffectParams _propsEffectParams;
    [SerializeField]
    private Slider _ATKAddition;
    [SerializeField]
    private Slider _dangerDegree;
    [SerializeField]
    private HeadIcon _playerHeadIcon;
    [SerializeField]
    private Text _nickName;
    [SerializeField]
    private GameObject _defeatedText;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    
    [Header("攻击力加成表现动画")]
    [SerializeField]
    private Animator _ATKAnimator;
    
    /// <summary>
    /// 阈值对应的动画名称
    /// </summary>
    [SerializeField]
    private string[] _ATKAdditionAnimationNames;
    
    /// <summary>
    /// Ascending thresholds that pair with _ATKAdditionAnimationNames by index. The names array
    /// needs at least as many entries as this one, or one entry if this array is empty.
    /// </summary>
    [SerializeField]
    private float[] _ATKAdditionValues;
    
    [Header("悬赏动画")]
    [SerializeField]
    private Animator _huntPlayerAnimator;

    private LastStandModeFightContext _fightContext;

    private ILineGrid _lineGrid;

    public event Action<LastStandModeFightContext, float> OnATKAdditionChanged;

    public event Action<LastStandModeFightContext, int> OnHuntTargetUnionChanged;

    public PropsEffectParams EffectParam => _propsEffectParams;
    
    public void SetEmpty()
    {
        _playerHeadIcon.gameObject.SetActive(false);
        _nickName.text = string.Empty;
    }

    public void Init(LastStandModeFightContext fightContext, LastStandFightController lastStandFightController)
    {
        _fightContext = fightContext;
        _defeatedText.SetActive(false);
        _playerHeadIcon.Refresh(fightContext.HeadIcon,fightContext.HeadFrame);
        _canvasGroup.alpha = 1;
        _playerHeadIcon.gameObject.SetActive(true);
        _nickName.text = fightContext.Nickname;
        _ATKAddition.value = fightContext.ATKAddition;
        // A player who is already out at Init is faded straight away. Later,
        // RefreshATKAdditionEffect also forces the no-effect animation.
        if (fightContext.Out)
        {
            OnQuiteFight();
        }

        fightContext.PropertyChanged += fightContext_PropertyChanged;

        // With no grid for this union, the danger slider keeps whatever value it had, and UnInit
        // has nothing to unsubscribe.
        if (lastStandFightController.LineGrids.TryGetValue(fightContext.Union, out var lineGrid))
        {
            _lineGrid = lineGrid;
            // The float cast avoids integer division. For example, 30 destroyable cells in a grid
            // of 120 gives 0.25.
            _dangerDegree.value = (float) lineGrid.DestroyableCellsCount / lineGrid.GridSize;
            _lineGrid.OnDestroyableCellCountChanged += LineGrid_OnDestroyableCellCountChanged;
        }

        RefreshATKAdditionEffect(fightContext.ATKAddition);
    }

    public void UnInit()
    {
        if (_lineGrid != null)
        {
            _lineGrid.OnDestroyableCellCountChanged -= LineGrid_OnDestroyableCellCountChanged;
            _lineGrid = null;
        }
        // Requires a prior Init, because _fightContext is dereferenced here.
        _fightContext.PropertyChanged -= fightContext_PropertyChanged;
    }

    public void OnQuiteFight()
    {
        _canvasGroup.alpha = 0.4f;
        _ATKAnimator.Play("ATKEffect_None");
    }

    public void SetDefeated()
    {
        _defeatedText.SetActive(true);
    }

    public int GetUnion()
    {
        return _fightContext.Union;
    }

    private void fightContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // The sender is the context subscribed in Init.
        var fightContext = (LastStandModeFightContext) sender;

        // Property names are matched as strings, so they must equal the names the context raises.
        if (e.PropertyName == "ATKAddition")
        {
            var value = fightContext.ATKAddition;
            _ATKAddition.value = value;
            RefreshATKAdditionEffect(value);

            OnATKAdditionChanged?.Invoke(fightContext, value);
        }
        else if (e.PropertyName == "HuntTargetUnion")
        {
            OnHuntTargetUnionChanged?.Invoke(fightContext, fightContext.HuntTargetUnion);
        }
    }

    private void LineGrid_OnDestroyableCellCountChanged(ILineGrid lineGrid, int count)
    {
        _dangerDegree.value = (float) count / lineGrid.GridSize;
    }

    private void RefreshATKAdditionEffect(float addition)
    {
        if (_fightContext.Out)
        {
            _ATKAnimator.Play("ATKEffect_None");
            return;
        }

        // For the values [0, 0.5, 1], an addition of -1 gives index 0, 0.3 gives index 1, 0.7
        // gives index 2, and 1.5 also gives index 2, because the loop stops at the last threshold.
        int index = 0;

        for (int i = 1; i < _ATKAdditionValues.Length; i++)
        {
            float addDownLimit = _ATKAdditionValues[i - 1];
            if (addition < addDownLimit)
                break;
            index++;
            if (addition < _ATKAdditionValues[i])
            {
                break;
            }
        }

        var animationName = _ATKAdditionAnimationNames[index];
        _ATKAnimator.Play(animationName);
    }

    public void SetHuntPlayer(bool huntPlayer)
    {
        // The hunt marker shows only for a player who is hunted and still in the fight. The
        // non-short-circuit & gives the same result here as &&.
        _huntPlayerAnimator.gameObject.SetActive(!_fightContext.Out & huntPlayer);
    }
}
