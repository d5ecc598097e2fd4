/*
 * Draws division star progress as a row of sliders from a division experience total looked up in
 * DivisionManager. With m_bIsSelf set, Refresh listens to an IntObserver on the local player,
 * which observes between OnEnable and OnDisable.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class DivisionStar : MonoBehaviour
{
    [Tooltip("当前段位的星星数")]
    [SerializeField]
    Slider[] currentDivisionStarsSlider;
    [SerializeField]
    IntObserver _Observer;
    public bool m_bIsSelf;
    public void Refresh(int divisionExp)
    {
        var item = Singleton<DivisionManager>.Instance.GetItem(divisionExp);
        // Experience past the item's threshold fills only the slider at index DivisionStar; e.g.
        // threshold 500, UpExp 100, DivisionStar 2 and exp 530 give sliders 0 and 1 at 100/100,
        // slider 2 at 30/100, later ones at 0.
        int currentStarExp = divisionExp - item.ThresholdExp;
        int upExp = item.UpExp;
        for (int i = 0; i < currentDivisionStarsSlider.Length; i++)
        {
            var slider = currentDivisionStarsSlider[i];
            if (i < item.DivisionStar)
            {
                slider.maxValue = upExp;
                slider.value = upExp;
            }
            else if (i == item.DivisionStar)
            {
                slider.maxValue = upExp;
                slider.value = currentStarExp;
            }
            else
            {
                slider.maxValue = upExp;
                slider.value = 0;
            }
        }
    }
    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }
    private void Awake()
    {
        SetIsSelf(m_bIsSelf);
        // Filling the sliders now shows the current value at once instead of waiting for the
        // observer's next change.
        if (m_bIsSelf)
            Refresh(Singleton<PlayerManager>.Instance.MyPlayer.DivisionExp);
    }
    private void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    private void OnDisable()
    {
        _Observer.StopObserve();
    }
}
