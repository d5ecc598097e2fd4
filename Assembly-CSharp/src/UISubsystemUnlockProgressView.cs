/*
 * Shows progress toward unlocking a subsystem and can animate one step of that progress.
 * SetMission fills the grayed icon, the name and the slider. With animation on, it first shows
 * progress minus one, and DoOpenComplete later tweens the slider to the real value after a delay.
 * When the tween ends on a finished mission, the lock is hidden, the unlock effect plays and the
 * icon turns to color. The view then closes and opens UISubsystemUnlockHintView, and
 * m_animIsPlaying blocks the close button throughout.
 */
using System.Collections;
using Models;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using DG.Tweening;

public class UISubsystemUnlockProgressView : UIBaseView
{
    public const string VIEW_NAME = "UISubsystemUnlockProgressView";

    [SerializeField] private GrayImage _unlockSubsystemIcon;
    [SerializeField] private Text _unlockSubsystemName;
    [SerializeField] private Slider _progressSlider;
    
    [SerializeField] private Sprite _unlockBgpSp;
    [SerializeField] private Sprite _finishBgpSp;
    [SerializeField] private Image _sliderBgp;

    [SerializeField] private Text _progressText;
    [SerializeField] private GameObject _progressSliderHandlerEffect;

    [SerializeField] private float _playAnimDelaySecAfterViewOpened;
    [SerializeField] private float _sliderAnimDurationSec;


    [SerializeField] private Image _lockImage;
    [SerializeField] private GameObject _unlockEffect;
    [SerializeField] private float _unlockEffectDurationSec;

    [SerializeField] private float _closeDelaySec;

    private MissionRecord m_missionRecord;
    
    private bool m_animIsPlaying;

    public void OnClickCloseView()
    {
        if (m_animIsPlaying)
            return;
        Close();
    }

    /// <summary>
    /// Call this before DoOpenComplete runs, since that method reads the m_animIsPlaying and
    /// m_missionRecord set here.
    /// </summary>
    public void SetMission(MissionRecord missionRecord, bool playerAnim)
    {
        _lockImage.enabled = true;
        _unlockEffect.SetActive(false);
        m_missionRecord = missionRecord;
        var define = m_missionRecord.Define;
        _unlockSubsystemIcon.sprite = SpriteAtlasHelper.GetSprite(define.SpriteAtlas, define.AwardIcon);
        _unlockSubsystemIcon.SetGray();
        
        _unlockSubsystemName.text = define.DisplayName;
        
        _progressSlider.maxValue = define.MaxProgress;
        
        // 进度动画前，显示的进度
        var showProgress = m_missionRecord.Progress;

        if (playerAnim)
        {
            // The animation starts one step back: progress 3 of 5 first shows 2/5, and the tween
            // later moves it to 3. The unlock background stays until the tween ends.
            showProgress -= 1;
            _sliderBgp.sprite = _unlockBgpSp;
        }
        else
        {
            _sliderBgp.sprite = missionRecord.State == MissionState.Finished ? _finishBgpSp : _unlockBgpSp;
        }

        m_animIsPlaying = playerAnim;
        _progressSlider.value = showProgress;
        
        _progressText.text = $"{showProgress}/{define.MaxProgress}";
        
        // The handle effect is shown only once some progress is filled.
        _progressSliderHandlerEffect.SetActive(showProgress > 0);
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        if (m_animIsPlaying)
        {
            // view打开后，填充slider的动画
            var progress = m_missionRecord.Progress;
            StartCoroutine(PlaySliderAnim(progress, _playAnimDelaySecAfterViewOpened));
        }
    }

    #region Slider动画处理
    /// <summary>
    /// Getter and Setter let DOTween read and drive the slider value directly.
    /// </summary>
    private float Getter() => _progressSlider.value;

    private void Setter(float x) => _progressSlider.value = x;

    private void OnProgressSliderAnimEnd()
    {
        // The text jumps to the final value only when the tween completes; it is not updated
        // during the animation.
        _progressText.text = $"{m_missionRecord.Progress}/{m_missionRecord.Define.MaxProgress}";
        
        if (m_missionRecord.State == MissionState.Finished)
        {
            DoAfterMissionFinished();
        }
        else
        {
            // An unfinished mission ends the animation here and allows closing again. A finished
            // one stays blocked until the view closes.
            m_animIsPlaying = false;
        }
    }

    private IEnumerator PlaySliderAnim(float progress, float sec)
    {
        // Real-time waits keep the delays running even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(sec);
        _progressSliderHandlerEffect.SetActive(progress > 0);
        DOTween.To(Getter, Setter, progress, _sliderAnimDurationSec)
            .OnComplete(OnProgressSliderAnimEnd);
    }

    private void DoAfterMissionFinished()
    {
        _sliderBgp.sprite = m_missionRecord.State == MissionState.Finished ? _finishBgpSp : _unlockBgpSp;
        _lockImage.enabled = false;
        _unlockEffect.SetActive(true);

        StartCoroutine(OnEffectAnimEnd());
    }

    private IEnumerator OnEffectAnimEnd()
    {
        yield return new WaitForSecondsRealtime(_unlockEffectDurationSec);
        _unlockSubsystemIcon.SetNormal(); //_unlockSubsystemIcon:灰 -> 彩
        _progressText.text = Language.MissionStateTaken;
        
        // After the close delay, the view closes and then opens the unlock hint view with the same
        // mission record.
        yield return new WaitForSecondsRealtime(_closeDelaySec);
        Close();
        m_animIsPlaying = false;
        UIViewManager.ShowView(UISubsystemUnlockHintView.VIEW_NAME).CustomAction(m_missionRecord);
    }
    #endregion
}
