/*
 * Shows the local player's level as a label and observes experience alongside it. Both observers
 * are bound to the current player on enable and released on disable.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class PlayerLevelInfo : MonoBehaviour
{
    [SerializeField]
    private Text _levelLabel;
    [SerializeField]
    private IntObserver _levelObserver;
    [SerializeField]
    private Slider _expBar;
    [SerializeField]
    private IntObserver _expObserver;
    void Awake()
    {
        _levelObserver.Events.AddListener((int level) =>
        {
            // A level of 12 is shown as "Lv.12".
            _levelLabel.text = string.Format("Lv.{0}", level);
        });
        _expObserver.Events.AddListener((int exp) =>
        {
        });
    }
    void OnEnable()
    {
        _levelObserver.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        _expObserver.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    void OnDisable()
    {
        _levelObserver.StopObserve();
        _expObserver.StopObserve();
    }
}
