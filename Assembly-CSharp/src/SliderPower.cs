/*
 * Keeps a power bar, power count and restore countdown in step with the local player. Awake reads
 * the max power once and hooks the observer to Refresh. OnEnable and OnDisable start and stop
 * observing. Update also refreshes every frame so the countdown keeps ticking between power
 * changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using System;
using Models;

public class SliderPower : MonoBehaviour
{
    [SerializeField]
    private IntObserver _Power;
    [SerializeField]
    private Text _Label;
    [SerializeField]
    private Text _labTime;
    [SerializeField]
    private Slider _Slider;
    private int _MaxRestorePower;
    private void Awake()
    {
        _MaxRestorePower = ConfigManager.Instance.Get<Models.Misc>("Misc.json").MaxRestorePower;
        _Power.Events.AddListener((int Value) =>
        {
            Refresh();
        });
    }

    private void Update()
    {
        // Called every frame because the remaining restore time changes even when power does not.
        Refresh();
    }

    private void Refresh()
    {
        var TargetPlayer = PlayerManager.Instance.MyPlayer;
        // No local player yet: leave the widgets as they are.
        if (TargetPlayer == null)
        {
            return;
        }
        _Label.text = string.Format("{0}", TargetPlayer.Power.ToString());
        // Escaped colons make the TimeSpan custom format literal, e.g. 3725 seconds shows as
        // 01:02:05.
        if (TargetPlayer.IsPowerFull)
            _labTime.text = Language.Full;
        else
            _labTime.text = TimeSpan.FromSeconds(TargetPlayer.RestorePowerRemainingTime).ToString("hh\\:mm\\:ss");

        // Fill ratio against the configured max, e.g. 30 of 60 gives 0.5; the Slider clamps values
        // beyond its range.
        _Slider.value = (float)TargetPlayer.Power / _MaxRestorePower;
    }

    void OnEnable()
    {
        // Observing only starts if the player exists when enabled; otherwise an error is logged.
        if (PlayerManager.Instance.MyPlayer != null)
        {
            _Power.StartObserve(PlayerManager.Instance.MyPlayer);
        }
        else
        {
            Debug.LogError("MyPlayer Is Null");
        }
    }

    void OnDisable()
    {
        _Power.StopObserve();

    }

    public void OnClickAdd()
    {
        UIViewManager.ShowView("UIBuyPowerView", null, null, false);
    }
}
