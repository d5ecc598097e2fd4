/*
 * A toggle for one section of a chapter map, covering absolute level indexes _minLevelIndex to
 * _maxLevelIndex inclusive. Refresh locks the section when its first level is past the player's
 * last level, shows the first-to-last title range, and hides the item if either index falls
 * outside the level list. Toggle changes go through OnClick, which notifies every
 * ILittleChapterItemOnClickHandler among its parents if the section is unlocked, and shows a hint
 * otherwise.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UILittleChapterItem : MonoBehaviour
{
    [SerializeField]
    private Image _img;
    [SerializeField]
    private Sprite[] _sp;
    [SerializeField]
    private Text _range;
    [SerializeField]
    private Toggle _btn;
    [SerializeField]
    private int _minLevelIndex;
    [SerializeField]
    private int _maxLevelIndex;
    [SerializeField]
    private string _sectionKey;

    public int MinLevelIndex => _minLevelIndex;

    /// <summary>
    /// This returns the inclusive upper end of the section's range.
    /// </summary>
    public int ManLevelIndex => _maxLevelIndex;

    public string SectionTitle => Language.GetText(_sectionKey);

    public bool IsChosen { get => _btn.isOn; set =>  _btn.isOn = value; }
    
    public void Refresh(PVELevel playerLastLevel)
    {
        // With _minLevelIndex 10, a last level at index 9 locks the section (second sprite, not
        // interactable), and index 10 unlocks it.
        var hidden = _minLevelIndex > playerLastLevel.AbsoluteIndex;
        _img.sprite = hidden ? _sp[1] : _sp[0];
        _btn.interactable = !hidden;

        var levels = PVEChapterManager.Instance.Levels;
        if (_minLevelIndex < levels.Length && _maxLevelIndex < levels.Length)
        {
            _range.text = levels[_minLevelIndex].Title + "-" + levels[_maxLevelIndex].Title;

        }
        else
        {
            Misc.SetActive(gameObject, false);
        }
    }

    public bool IsIn(PVELevel playerLastLevel)
    {
        if (playerLastLevel == null)
        {
            return false;
        }

        var levelIndex = playerLastLevel.AbsoluteIndex;
        // Both ends are inclusive, and a null level counts as outside.
        return levelIndex >= _minLevelIndex && levelIndex <= _maxLevelIndex;
    }

    public void OnClick(bool isOn)
    {
        var lastPlayerLevel = PVEChapterManager.Instance.GetLevelByName(AppCore.PlayerManager.Instance.MyPlayer.LastPVELevelName);
        // This is the same unlock test that Refresh applies.
        if (_minLevelIndex <= lastPlayerLevel.AbsoluteIndex)
        {
            var components = GetComponentsInParent<ILittleChapterItemOnClickHandler>();
            foreach (var handler in components)
            {
                handler.OnClick(this,isOn);
            }
        }
        else
        {
            HintUtility.ShowHint(Language.LevelNotUnlock);
        }
    }

    public void SetNotChosenWithoutNotify()
    {
        // The toggle is turned off without firing its value-changed callback, so handlers are not
        // told.
        _btn.SetIsOnWithoutNotify(false);
    }
}
