using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One division star of the settle screen (CompetitionModeSettleView): a slider showing the star's
/// exp, with an Animator object that is shown when the star fills.
/// </summary>
public class StarEffect : MonoBehaviour
{
    [SerializeField]
    private Slider _slider;

    [SerializeField]
    private Animator _animator;

    public Animator Animator => _animator;

    public float value
    {
        get => _slider.value;
        set => _slider.value = value;
    }

    public float maxValue
    {
        get => _slider.maxValue;
        set => _slider.maxValue = value;
    }
}
