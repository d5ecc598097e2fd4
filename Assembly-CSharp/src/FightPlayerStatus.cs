/*
 * Draws one player's status card in a fight: head icon, team mark, a props-list background chosen
 * by mode and team, a completion mark, a skill-effect duration list and a long-press info panel. A
 * head click raises OnClick with the player's fight context. A long press shows the info panel
 * only when ResponseLongPress has enabled it; otherwise it acts as a click. Aimed shows a mask and
 * punches the crosshairs, then hides the mask when the tween ends. PropsEffectParams holds the
 * endpoints, scales and duration for a props effect.
 */
using Common;
using DG.Tweening;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;
using SkillsEffects.EffectDuration;

[System.Serializable]
public struct PropsEffectParams
{
    /// <summary>
    /// StartPos and EndPos read the world positions of these transforms at the moment they are
    /// called, so both transforms must be assigned.
    /// </summary>
    public Transform FirePoint;
    public Transform FireHit;
    public Vector3 StartScale;
    public Vector3 EndScale;
    public float Duration;

    public Vector3 StartPos => FirePoint.position;
    public Vector3 EndPos => FireHit.position;
}

public class FightPlayerStatus : MonoBehaviour, IFightPlayerStatus
{
    public const string RES_PATH = "Views/Fight/Player Status";
    [SerializeField] private HeadIcon _headIcon;
    [SerializeField] private LayoutGroup _layout;
    [SerializeField] private Image _teamMark;
    [SerializeField] private Sprite[] teamMarkSps;
    [SerializeField] private PropsEffectParams _propsEffectParams;
    [SerializeField] private Image _completeMark;
    [SerializeField] private PvpPlayerFightInfo _playerFightInfo;
    [SerializeField] private GameObject _aimedMask;
    [SerializeField] private GameObject _crosshairs;
    [SerializeField] private UISkillEffectDurationList _skillEffectDurationList;
    [SerializeField] private Image _propsStatusListBgp;
    [SerializeField] private Sprite _soloSprite;
    [SerializeField] private Sprite _myTeamMemberSprite;
    [SerializeField] private Sprite _otherTeamMemberSprite;
    [SerializeField] private float _minAimedDuration = 0.5f;
    [SerializeField] private Vector3 _crosshairsPunchScale = new Vector3(0.6f, 0.6f, 1f);

    private IFightContext _fightContext;
    private bool _responseLongPress;
    private Tweener _aimedTweener;
    public event System.Action<IFightContext> OnClick;
    public PropsEffectParams EffectParam => _propsEffectParams;
    public IFightContext FightContext => _fightContext;
    public void Init(PVPFightContext fightContext, EffectDurationManager effectDurationManager, bool isTeamMode, bool isMyTeamMember)
    {
        _fightContext = fightContext;
        if (isTeamMode)
        {
            _propsStatusListBgp.sprite = isMyTeamMember ? _myTeamMemberSprite : _otherTeamMemberSprite;
        }
        else
        {
            _propsStatusListBgp.sprite = _soloSprite;
        }
        _headIcon.Refresh(fightContext.HeadIcon, fightContext.HeadFrame);
        // Union is 1-based: union 1 uses the first sprite, so teamMarkSps needs one entry for each
        // union.
        _teamMark.sprite = teamMarkSps[fightContext.Union - 1];
        // The card starts with no completion mark and with the info panel and aim mask hidden.
        SetCompleteStatus(false);
        _playerFightInfo.Hide();
        _playerFightInfo.SetFightContext(fightContext);
        _aimedMask.SetActive(false);
        if (_skillEffectDurationList != null)
        {
            _skillEffectDurationList.Init(fightContext.UserId, effectDurationManager);
        }
        else
        {
            Debug.LogError("_skillEffectDurationList is null");
        }
    }

    public void ResponseLongPress(bool enable)
    {
        _responseLongPress = enable;
    }

    public void UnInit()
    {
        _playerFightInfo.Hide();
        _skillEffectDurationList.UnInit();
    }

    public void OnHeadIconClick()
    {
        OnClick?.Invoke(_fightContext);
    }

    public void OnLongPressing()
    {
        if (_responseLongPress)
        {
            _playerFightInfo.Show();
        }
        else
        {
            OnHeadIconClick();
        }
    }

    public void OnLongPressingEnd()
    {
        // Hides the panel even when the press only counted as a click.
        _playerFightInfo.Hide();
    }

    public void SetCompleteStatus(bool complete)
    {
        _completeMark.enabled = complete;
    }

    public void Aimed(float duration)
    {
        // Clamped, so a 0.2 s aim with the default 0.5 minimum still lasts 0.5 s.
        duration = Mathf.Max(duration, _minAimedDuration);
        // Kills any running tween and resets the scale so a new aim restarts from a clean state.
        _aimedTweener?.Kill();
        _aimedMask.SetActive(true);
        _crosshairs.transform.localScale = Vector3.one;
        // Punches the scale with 2 vibrations and full elasticity; when it completes, the callback
        // clears the field and hides the mask.
        _aimedTweener = _crosshairs.transform.DOPunchScale(_crosshairsPunchScale, duration, 2, 1f)
            .OnComplete(() =>
            {
                _aimedTweener = null;
                _aimedMask.SetActive(false);
            });
    }
}
