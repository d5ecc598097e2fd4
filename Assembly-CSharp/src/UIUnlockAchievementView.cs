/*
 * Shows an unlock hint when the view opens, then closes the view after closeDelay milliseconds.
 * The timer it creates is a one-shot: the first tick detaches the handler, destroys the timer and
 * closes the view.
 */
using AppCore;
using UnityEngine;
using Common;

public class UIUnlockAchievementView : UIBaseView
{
    public const string VIEW_NAME = "UIUnlockAchievementView";

    [SerializeField]
    Transform EffectRoot;
    [Header("毫秒")]
    [SerializeField]
    int closeDelay;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        HintUtility.ShowHint(Language.UnlockRankModeHint);

        var timer = TimerFactory.Instance.Create(TimerType.Unity, "");
        timer.OnTick += OnTick;
        timer.Interval = closeDelay;
        timer.Active = true;
    }

    void OnTick(ITimer timer)
    {
        // The handler is detached and the timer destroyed before Close, so the close happens once.
        timer.OnTick -= OnTick;
        timer.Destroy();
        Close();
    }
}
