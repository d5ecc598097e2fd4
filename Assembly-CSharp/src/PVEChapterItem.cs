using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chapter's button on the chapter view: its title, locked while the player's latest level
/// lies before it; a click opens the chapter's map at its first level.
/// </summary>
public class PVEChapterItem : MonoBehaviour
{
    [SerializeField]
    private Text _title;
    [SerializeField]
    private GameObject _lock;

    private PVEChapter _chapter;

    public void Refresh(PVEChapter chapter)
    {
        _chapter = chapter;
        _title.text = chapter.Title;
        _lock.SetActive(!IsUnlocked());
    }

    public void OnClick()
    {
        if (!IsUnlocked())
        {
            HintUtility.ShowHint(Language.LevelNotUnlock);
            return;
        }
        var view = (UIChoosePVEMapView)UIViewManager.ShowView(UIChoosePVEMapView.VIEW_NAME);
        view.Refresh(_chapter, _chapter.Levels[0]);
        UIViewManager.HidView(UIChoosePVEChapterView.VIEW_NAME);
    }

    private bool IsUnlocked()
    {
        var lastLevel = PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);
        return lastLevel != null && lastLevel.Chapter.Index >= _chapter.Index;
    }
}
