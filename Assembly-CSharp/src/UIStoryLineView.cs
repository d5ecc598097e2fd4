/*
 * Plays a named storyline one snippet at a time with a typewriter text effect, then records it as
 * played. CustomAction picks the storyline and closes at once if it was played before. Opening
 * hides the images and starts a delay timer; player input stays ignored until that timer ticks.
 * DoOpenComplete shows the first snippet. PlayNext first finishes text that is still typing, then
 * shows the snippet at the current index or closes past the end. The index advances only in the
 * writer's finish handler, which also continues automatically when auto play is on. Closing stores
 * the storyline name in the player settings, saving only when it is new.
 */
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIStoryLineView : UIBaseView
{
    public const string VIEW_NAME = "UIStoryLineView";

    [SerializeField]
    HorizontalLayoutGroup _speakerPosCtrller;
    [SerializeField]
    Image _storyLineBgp;
    [SerializeField]
    Image _speakerPortrait;
    [SerializeField]
    Text _speakerNickname;
    [SerializeField]
    Toggle _autoSpeakBtn;

    [Range(0f, 2f)]
    [SerializeField]
    float _operableDelay;

    [SerializeField]
    WriterEffect _writerEffect;

    Storyline _storyline;
    int _curSnippetIndex;
    bool _autoPlay;
    bool _operable;
    ITimer _delayTimer;

    /// <summary>
    /// 故事线标识符
    /// </summary>
    /// <param name="storylineName"></param>
    public override void CustomAction(string storylineName)
    {
        // If the lookup fails, the out argument still overwrites _storyline, and DoOpenComplete
        // closes the view when it is null.
        if (Singleton<StorylineManager>.Instance.GetStorylineByName(storylineName, out _storyline))
        {
            _curSnippetIndex = 0;
        }

        // 若已播放过，则不再重播。
        if (Singleton<PlayerSettings>.Instance.Settings.PlayedStoryLine.Contains(storylineName))
        {
            Close();
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        _storyLineBgp.enabled = false;
        _speakerPortrait.enabled = false;
        // Input stays blocked until the first timer tick sets this to true.
        _operable = false;
        _autoSpeakBtn.isOn = false;
        _writerEffect.Stop();
        _writerEffect.OnFishEvent += OnWriterFishEvent;

        _delayTimer = TimerFactory.Instance.Create(TimerType.Unity);
        // The inspector value is in seconds and the timer takes milliseconds; for example, 0.5
        // becomes 500.
        _delayTimer.Interval = (long)(_operableDelay * 1000);
        _delayTimer.OnTick += OnDelayTimerTick;
        _delayTimer.Active = true;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        if (_storyline == null)
        {
            Close();
            return;
        }
        else
        {
            PlayNext();
        }

        // The portrait is only shown when PlayNext has given it a sprite; otherwise it stays
        // disabled as set in DoOpenStart.
        if (_speakerPortrait.sprite != null)
        {
            _speakerPortrait.enabled = true;
        }
    }

    protected override void DoCloseStart()
    {
        if (_delayTimer != null)
        {
            _delayTimer.OnTick -= OnDelayTimerTick;
            _delayTimer.Destroy();
            _delayTimer = null;
        }
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        _writerEffect.OnFishEvent -= OnWriterFishEvent;
        _writerEffect.Stop();

        // Add must return true for a new entry; the settings are saved only then, so replaying a
        // stored name writes nothing.
        if (_storyline != null && Singleton<PlayerSettings>.Instance.Settings.PlayedStoryLine.Add(_storyline.Name))
        {
            Singleton<PlayerSettings>.Instance.Save();
        }

        base.DoCloseComplete();
    }

    // 以下是按钮回调：

    public void OnClickPlayNext()
    {
        if (!_operable)
        {
            return;
        }
        PlayNext();
    }

    public void OnClickAutoPlay(bool isOn)
    {
        if (!_operable)
        {
            return;
        }

        _autoPlay = isOn;
        // With the current text already finished, no finish event is coming, so auto play must
        // advance here.
        if (isOn && _writerEffect.Finished)
        {
            PlayNext();
        }
    }

    public void OnClickSkip()
    {
        if (!_operable)
        {
            return;
        }
        Close();
    }

    // 以下是本类自身的方法：

    private void OnDelayTimerTick(ITimer timer)
    {
        _operable = true;
    }

    void StartSpeak(Storyline.Snippet snippet)
    {
        Sprite bigPicSprite = null;
        // An empty image name leaves bigPicSprite null, which hides the background below while
        // keeping its previous sprite.
        if (!string.IsNullOrEmpty(snippet.BigImage))
        {
            bigPicSprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Big Bgp", snippet.BigImage); 
            _storyLineBgp.sprite = bigPicSprite;
        }
        if (bigPicSprite != null)
        {
            _storyLineBgp.enabled = true;
            _storyLineBgp.SetNativeSize();
        }
        else
        {
            _storyLineBgp.enabled = false;
        }

        switch (snippet.SpeakerPos)
        {
            // Undefined hides the whole speaker group, portrait and nickname together.
            case Storyline.SpeakerPos.Undefined:
                _speakerPosCtrller.gameObject.SetActive(false);
                break;

            case Storyline.SpeakerPos.Left:
            case Storyline.SpeakerPos.Right:
                _speakerPortrait.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Common", snippet.SpeakerPortrait);
                _speakerPortrait.SetNativeSize();

                _speakerNickname.text = snippet.SpeakerName;

                _speakerPosCtrller.gameObject.SetActive(true);
                // The same layout group is aligned to either side to show the speaker on the left
                // or right.
                _speakerPosCtrller.childAlignment = (snippet.SpeakerPos == Storyline.SpeakerPos.Left ? TextAnchor.UpperLeft : TextAnchor.UpperRight);
                break;
        }

        _writerEffect.StartEffect(snippet.Speech);
    }

    void PlayNext()
    {
        // A press while text is still typing only completes the text; the next press moves on.
        if (!_writerEffect.Finished)
        {
            _writerEffect.SkipEffect();
            return;
        }

        // Example: with three snippets, the index reaches 3 after the third one finishes, so the
        // next call closes the view.
        if (_storyline.Snippets.Length > _curSnippetIndex)
        {
            StartSpeak(_storyline.Snippets[_curSnippetIndex]);
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Runs when the writer finishes a snippet; the index advances here, not in PlayNext.
    /// </summary>
    void OnWriterFishEvent()
    {
        _curSnippetIndex++;

        if (_autoPlay)
        {
            PlayNext();
        }
    }
}
