/*
 * Shows a combo counter pop-up at a given position, with the background and text colour picked by
 * tier. It then shakes its scale and hides itself when the tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PvpCombEffect : MonoBehaviour
{
    [SerializeField]
    private Sprite[] _bgps;
    [SerializeField]
    private Color[] _colors;
    [SerializeField]
    private Image _bgp;
    [SerializeField]
    private Text _comboLabel;
    [SerializeField]
    private Text _comboText;
    [SerializeField]
    private float _tweenDuration;

    private Tweener _lastTweener;

    public void Show(int comboCount, int maxComboCount, Vector3 position)
    {
        // Tiers are ten combos wide: 1-10 give index 0 and 11-20 give index 1. The index is
        // clamped to the last sprite, so 35 with three sprites uses index 2. _colors needs at
        // least as many entries as _bgps.
        int index = (comboCount - 1) / 10;
        index = Mathf.Min(index, _bgps.Length - 1);
        _bgp.sprite = _bgps[index];
        _comboText.color = _colors[index];
        _comboText.text = comboCount.ToString();
        transform.position = position;
        // Killing a running shake lets rapid combos restart the tween instead of stacking.
        // DOTween's default Kill does not fire the old OnComplete.
        _lastTweener?.Kill();
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        _lastTweener = transform.DOShakeScale(_tweenDuration);
        _lastTweener.OnComplete(() =>
        {
            _lastTweener = null;
            gameObject.SetActive(false);
        });
        
        
    }
}
