/*
 * A pop-up panel that lists the levels of one section. Show stores the section item, sets the
 * title, fills a PVEMapItem for each absolute level index from the section's min to max index,
 * activates itself, tracks the section with the indicator and plays the opening tween. Hide either
 * deactivates at once or does so after the closing tween; both paths stop tracking and forget the
 * section. In LateUpdate, a left mouse release unchooses the section unless the selected object is
 * a section item or carries IgnoreCloseUIChoosePveLevelPnl.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIChoosePveLevel:MonoBehaviour
{
    [SerializeField]
    private UITweenedCtrler _tweenedCtrler;
    [SerializeField]
    private TrackIndicator _indicator;
    [SerializeField]
    private Text _title;
    [SerializeField]
    private PVEMapItem[] _pveMapItems;

    private UILittleChapterItem _uiLittleChapterItem;

    void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // With no section stored, the panel is closed and there is nothing to unchoose.
            if (_uiLittleChapterItem==null)
            {
                return;
            }
            var currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
            if (currentSelectedGameObject!=null)
            {
                if (currentSelectedGameObject.GetComponent<UILittleChapterItem>() != null)
                {
                    return;
                }
                else if (currentSelectedGameObject.GetComponent<IgnoreCloseUIChoosePveLevelPnl>() != null)
                {
                    return;
                }
            }
            _uiLittleChapterItem.IsChosen = false;
        }
    }

    public void Refresh()
    {
        if (_uiLittleChapterItem != null)
        {
            RefreshItems(_uiLittleChapterItem);
        }
    }

    /// <summary>
    /// Every slot is hidden first, so slots left over from a larger earlier section do not stay
    /// visible.
    /// </summary>
    void RefreshItems(UILittleChapterItem chapterItem)
    {
        foreach (var pveMapItem in _pveMapItems)
        {
            Misc.SetActive(pveMapItem, false);
        }
        // The loop stops at whichever runs out first: the range or the slots. For example, indexes
        // 3 to 7 with 4 slots show levels 3 to 6 only.
        for (int levelIndex = chapterItem.MinLevelIndex, i = 0;
            levelIndex <= chapterItem.ManLevelIndex && i < _pveMapItems.Length;
            levelIndex++, i++)
        {
            // levelIndex is an absolute index into the manager's full level list, not an index
            // within the chapter.
            var pveLevel = PVEChapterManager.Instance.Levels[levelIndex];
            
            var pveMapItem = _pveMapItems[i];
            pveMapItem.Refresh(pveLevel);
            
            Misc.SetActive(pveMapItem, true);
        }
    }

    public void Show(UILittleChapterItem chapterItem)
    {
        _uiLittleChapterItem = chapterItem;
        _title.text = chapterItem.SectionTitle;
        RefreshItems(chapterItem);
        gameObject.SetActive(true);
        _indicator.StartTrack(chapterItem.transform);
        _tweenedCtrler.Play(true);
    }

    public void Hide(bool immediately)
    {
        if (immediately)
        {
            Hide();
            return;
        }
        
        // The closing tween calls Hide when it finishes.
        _tweenedCtrler.Play(false,cb:Hide);
    }

    void Hide()
    {
        _indicator.StopTrack();
        gameObject.SetActive(false);
        // Clearing the section makes LateUpdate and Refresh do nothing until the next Show.
        _uiLittleChapterItem = null;
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    public void OnClickClose()
    {
        _uiLittleChapterItem.IsChosen = false;
    }
}
