/*
 * Runs the competition-mode settlement screen in two stages, driven by tween callbacks and one
 * next button. SetData resets every widget and plays the star-experience tween. OnStep1TweenEnd
 * then waits delay seconds and starts ChangeCurrentStarExp, which animates the experience change
 * one star at a time and enables the button when it finishes. The first click swaps to the
 * division panel, whose OnStep2TweenEnd plays a rise or fall effect, and the second click closes
 * the view. The fields _divisionExp, _expDelta, step and settleSound are shared across these steps
 * and are all set in SetData, so SetData must run before either tween starts.
 */
using System.Collections;
using AppCore;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class CompetitionModeSettleView : UIBaseView
{
    public const string VIEW_NAME = "CompetitionModeSettleView";

    [Header("基本动画控制")]
    [SerializeField] private UITweenedCtrler starExpTweenedCtrler;
    [SerializeField] private UITweenedCtrler divisionTweenedCtrler;
    [Header("升降段特效持续时间")]
    [SerializeField] private float raiseUpAnimaDuration;
    [SerializeField] private float falldownAnimaDuration;
    [Header("音效")]
    [SerializeField] private AudioClip expIncreaseSound;
    [SerializeField] private AudioClip expDecreaseSound;
    [SerializeField] private AudioClip divisionStarAddedSound;
    [SerializeField] private AudioClip divisionUpSound;
    [SerializeField] private AudioClip divisionDownSound;
    [Tooltip("竞技场的结算音效要延迟本view关闭时才播放")]
    [SerializeField] private AudioClip winSettleSound;
    [SerializeField] private AudioClip loseSettleSound;
    [Header("星级信息")]
    [Tooltip("播放星星经验条动画延迟时间(秒)")]
    [SerializeField] private float delay;
    [Tooltip("赢家结果")]
    [SerializeField] private GameObject winnerResult;
    [Tooltip("输家结果")]
    [SerializeField] private GameObject loserResult;
    [Tooltip("本局的经验变化")]
    [SerializeField] private Text exp;
    [Tooltip("当前的星星经验数")]
    [SerializeField] private Slider starExpSlider;
    [Tooltip("当前段位的星星数")]
    [SerializeField] private StarEffect[] currentDivisionStarsSlider;
    [Tooltip("星星成长速度 经验点/每秒")]
    [SerializeField] private int starGrowingSpeed;
    [Tooltip("单个星星成长速度")]
    [SerializeField] private int divisionGrowingSpeed;
    [SerializeField] private Button gotoNextStepBtn;
    [Header("段位信息")]
    [Tooltip("段位Icon")]
    [SerializeField] private Image divisionIcon;
    [Tooltip("降段后的段位Icon")]
    [SerializeField] private Image falldownDivisionIcon;
    [Tooltip("段位描述")]
    [SerializeField] private Text divisionDisplay;

    /// <summary>
    /// Signed experience change of this match; PlayStarExpAmin and OnStep2TweenEnd both read it
    /// together with _divisionExp, the experience before the match.
    /// </summary>
    private int _expDelta;
    private int _divisionExp;
    /// <summary>
    /// Click stage for OnClickNextToDivision: 0 shows the division panel, 1 closes the view, and at
    /// 2 further clicks match no case and do nothing.
    /// </summary>
    private int step = 0;
    /// <summary>
    /// Chosen in SetData from the win or lose clip, and played only in DoCloseComplete.
    /// </summary>
    private AudioClip settleSound;

    //更新当前段位星星进度
    private void UpdateCurrentDivisionStarsSlider(int divisionExp)
    {
        // Stars below DivisionStar are drawn full with their animator on, the star at DivisionStar
        // shows the progress inside the current star, and later stars are empty. Example:
        // ThresholdExp 500, UpExp 100, DivisionStar 2 and divisionExp 530 give two full stars, the
        // third at 30/100 and the rest at 0.
        var currentDivisionInfo = Common.Singleton<Models.DivisionManager>.Instance.GetItem(divisionExp);
        var currentDivisionStarsExp = divisionExp - currentDivisionInfo.ThresholdExp;
        var currentDivisionMaxStarsExp = currentDivisionInfo.UpExp;
        starExpSlider.maxValue = currentDivisionMaxStarsExp;
        starExpSlider.value = currentDivisionStarsExp;
        for (int i = 0; i < currentDivisionStarsSlider.Length; i++)
        {
            var s = currentDivisionStarsSlider[i];
            if (i < currentDivisionInfo.DivisionStar)
            {
                s.maxValue = currentDivisionMaxStarsExp;
                s.value = currentDivisionMaxStarsExp;
                s.Animator.gameObject.SetActive(true);
            }
            else if (i == currentDivisionInfo.DivisionStar)
            {
                s.maxValue = currentDivisionMaxStarsExp;
                s.value = currentDivisionStarsExp;
                s.Animator.gameObject.SetActive(false);
            }
            else
            {
                s.maxValue = currentDivisionMaxStarsExp;
                s.value = 0;
                s.Animator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the fields the later steps read and resets every visual that an earlier showing of
    /// this view may have changed.
    /// </summary>
    public void SetData(bool isWin, in int divisionExp, int expDelta)
    {
        if (isWin)
            settleSound = winSettleSound;
        else
            settleSound = loseSettleSound;

        step = 0;
        // The division panel stays hidden until the first click.
        divisionTweenedCtrler.gameObject.SetActive(false);
        _divisionExp = divisionExp;
        _expDelta = expDelta;
        gotoNextStepBtn.interactable = false;
        winnerResult.SetActive(isWin);
        loserResult.SetActive(!isWin);
        // Only positive deltas get an explicit plus; negatives carry their own minus and zero has
        // no sign, so 15 shows as +15, -8 as -8 and 0 as 0.
        exp.text = string.Format("{0}{1}{2}", Language.StarLevelExp, expDelta > 0 ? "+" : string.Empty, expDelta);
        UpdateCurrentDivisionStarsSlider(divisionExp);
        var currentDivisionInfo = Common.Singleton<Models.DivisionManager>.Instance.GetItem(divisionExp);
        divisionIcon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Division", currentDivisionInfo.Icon);
        // Full alpha is restored because an earlier fall animation fades this icon to 0.
        divisionIcon.color = new Color(1f, 1f, 1f, 1);
        divisionIcon.enabled = true;
        divisionDisplay.text = currentDivisionInfo.Name;
        // Restores the name's opacity, which an earlier rise sets to 0 before fading it back in.
        divisionDisplay.CrossFadeAlpha(1, 0f, true);
        // Starts transparent so the fall animation can fade it in from 0.
        falldownDivisionIcon.color = new Color(1f, 1f, 1f, 0);
        falldownDivisionIcon.enabled = false;
        // Turns off the animators that UpdateCurrentDivisionStarsSlider just enabled for full
        // stars; ChangeCurrentStarExp calls it again, which switches them back on when the
        // animation starts.
        foreach (var star in currentDivisionStarsSlider)
        {
            star.Animator.gameObject.SetActive(false);
        }
        starExpTweenedCtrler.Play();
    }

    /// <summary>
    /// Animates at most one star's worth of the change, then starts itself again with the remainder
    /// and with the experience moved past that star. This repeats until the remainder is zero or
    /// the experience reaches a DivisionManager limit, and either end enables the next button.
    /// </summary>
    private IEnumerator ChangeCurrentStarExp(int absExpDelta, int symbol, int divisionExp)
    {
        var currentDivisionInfo = Common.Singleton<Models.DivisionManager>.Instance.GetItem(divisionExp);
        var currentStarMaxExp = currentDivisionInfo.UpExp;
        var currentStarExp = divisionExp - currentDivisionInfo.ThresholdExp;
        //显示当前星阶时的星量
        UpdateCurrentDivisionStarsSlider(divisionExp);
        var sliderValue = (float)currentStarExp;
        var sliderValueAbsDelta = 0f;
        starExpSlider.maxValue = currentStarMaxExp;
        starExpSlider.value = sliderValue;
        StarEffect starSlider = null;
        if (currentDivisionInfo.DivisionStar < currentDivisionStarsSlider.Length)
        {
            starSlider = currentDivisionStarsSlider[currentDivisionInfo.DivisionStar];
            starSlider.maxValue = currentStarMaxExp;
            starSlider.value = sliderValue;
        }

        // Steps by Time.deltaTime * starGrowingSpeed each frame and stops once the summed steps
        // cover the delta or the bar leaves 0..max, so one call never runs past the current star.
        while (sliderValueAbsDelta < absExpDelta && absExpDelta > 0 && sliderValue >= 0 &&
               sliderValue < currentStarMaxExp)
        {
            //计算步进
            var absDelta = Time.deltaTime * starGrowingSpeed;
            sliderValueAbsDelta += absDelta;
            var delta = symbol * absDelta;
            sliderValue += delta;
            starExpSlider.value = sliderValue;
            if (starSlider != null)
            {
                starSlider.value = sliderValue;
            }

            yield return null;
        }

        // The experience this call consumes: the whole remainder, unless the star fills or empties
        // first. Example: 30/100 with +120 consumes 70 and recurses with 50; that call consumes
        // all 50 and recurses with 0, which enables the button.
        var nextStarExp = absExpDelta;
        if (symbol > 0)
        {
            //增量大于等于当前星阶需要量
            if (absExpDelta + currentStarExp >= currentStarMaxExp)
            {
                nextStarExp = currentStarMaxExp - currentStarExp;
                if (starSlider != null)
                {
                    starSlider.Animator.gameObject.SetActive(true);
                }

                UISound.GetInstance().PlayOneShot(divisionStarAddedSound);
            }
        }
        else
        {
            //减量
            if (absExpDelta > currentStarExp)
            {
                // Going down past the start of the star consumes only what the star held.
                nextStarExp = currentStarExp;
                if (starSlider != null)
                {
                    starSlider.Animator.gameObject.SetActive(false);
                }
            }
        }

        // At least 1 is consumed, so a call sitting on a star boundary still moves. Example: 0/100
        // going down by 20 consumes 1 and recurses with 19 at divisionExp minus one, instead of
        // repeating the same call.
        if (absExpDelta > 0)
            nextStarExp = Mathf.Max(nextStarExp, 1);

        // Stops at a zero remainder, when a decrease would reach MinExp, or when an increase would
        // come within one UpExp of MaxExp; the bar then stays where the loop left it.
        if (absExpDelta == 0 || symbol < 0 && divisionExp - nextStarExp <= Common.Singleton<Models.DivisionManager>.Instance.MinExp ||
            symbol > 0 && divisionExp + nextStarExp >=
            Common.Singleton<Models.DivisionManager>.Instance.MaxExp - currentDivisionInfo.UpExp)
        {
            gotoNextStepBtn.interactable = true;
        }
        else if (nextStarExp <= absExpDelta)
        {
            //播放下一段星级经验条动画
            StartCoroutine(ChangeCurrentStarExp(absExpDelta - nextStarExp, symbol,
                divisionExp + symbol * nextStarExp));
        }
    }

    /// <summary>
    /// Starts the star animation with the size and sign of _expDelta and plays the matching sound.
    /// A zero delta plays no sound, and ChangeCurrentStarExp then enables the button at once.
    /// </summary>
    private IEnumerator PlayStarExpAmin(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(ChangeCurrentStarExp(Mathf.Abs(_expDelta), _expDelta >= 0 ? 1 : -1, _divisionExp));
        if (_expDelta > 0)
            UISound.GetInstance().PlayOneShot(expIncreaseSound);
        else if (_expDelta < 0)
            UISound.GetInstance().PlayOneShot(expDecreaseSound);
    }

    protected override void DoCloseComplete()
    {
        // The loop ends only after every pooled effect added by OnStep2TweenEnd has left
        // divisionIcon's children.
        while (divisionIcon.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(divisionIcon.transform.GetChild(0).gameObject);
        }

        UISound.GetInstance().PlayOneShot(settleSound);
        base.DoCloseComplete();
    }

    /// <summary>
    /// Entry point of the star animation; the button stays disabled until ChangeCurrentStarExp
    /// finishes.
    /// </summary>
    public void OnStep1TweenEnd()
    {
        StartCoroutine(PlayStarExpAmin(delay));
    }

    public void OnStep2TweenEnd()
    {
        // The button is enabled at once, while the rise or fall effects below keep playing.
        gotoNextStepBtn.interactable = true;
        var oldDivision = Common.Singleton<Models.DivisionManager>.Instance.GetItem(_divisionExp);
        // The division before and after the match, both looked up through DivisionManager.GetItem.
        var divisionExp = _divisionExp + _expDelta;
        var currentDivision = Common.Singleton<Models.DivisionManager>.Instance.GetItem(divisionExp);
        // Rise: both icons are hidden and the old division's pooled UpEffect plays under
        // divisionIcon, while the new name fades in over raiseUpAnimaDuration.
        if (currentDivision.Division > oldDivision.Division)
        {
            divisionIcon.enabled = false;
            falldownDivisionIcon.enabled = false;
            var go = AppCore.Common.GameObjectPool.Allocate(oldDivision.UpEffect);
            go.transform.SetParent(divisionIcon.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            divisionDisplay.text = currentDivision.Name;
            divisionDisplay.CrossFadeAlpha(0f, 0, true);
            divisionDisplay.CrossFadeAlpha(1, raiseUpAnimaDuration, true);
            UISound.GetInstance().PlayOneShot(divisionUpSound);
        }
        else if (currentDivision.Division < oldDivision.Division)
        {
            // Fall: the old icon fades out while the new division's icon fades in over
            // falldownAnimaDuration, and the name changes only when that fade completes.
            var go = AppCore.Common.GameObjectPool.Allocate(oldDivision.DownEffect);
            go.transform.SetParent(divisionIcon.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.gameObject.SetActive(true);
            falldownDivisionIcon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Division", currentDivision.Icon);
            divisionIcon.enabled = true;
            falldownDivisionIcon.enabled = true;
            divisionIcon.DOFade(0, falldownAnimaDuration);
            falldownDivisionIcon.DOFade(1, falldownAnimaDuration).OnComplete(() =>
            {
                divisionDisplay.text = currentDivision.Name;
            });
            UISound.GetInstance().PlayOneShot(divisionDownSound);
        }
        else
        {
            // Same division: the name is refreshed without any effect.
            divisionIcon.enabled = true;
            falldownDivisionIcon.enabled = false;
            divisionDisplay.text = currentDivision.Name;
        }
    }

    public void OnClickNextToDivision()
    {
        // Step 0 swaps the panels and disables the button until OnStep2TweenEnd enables it; step 1
        // plays the division tween backwards and closes the view.
        switch (step)
        {
            case 0:
                starExpTweenedCtrler.gameObject.SetActive(false);
                divisionTweenedCtrler.gameObject.SetActive(true);
                divisionTweenedCtrler.Play();
                step = 1;
                gotoNextStepBtn.interactable = false;
                break;
            case 1:
                divisionTweenedCtrler.Play(false);
                Close();
                step = 2;
                break;
        }
    }

    public void OnClickShare()
    {
        UICropScreenView.ShowCropScreenView(Language.ShareDivisionContent);
    }
}
