using AppCore;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's button on the level panel: its title and the stars of its record, locked beyond
/// the player's latest level; a click opens the level's award preview.
/// </summary>
public class PVEMapItem : MonoBehaviour
{
    [SerializeField]
    private Text _title;
    [SerializeField]
    private Image[] _stars;
    [SerializeField]
    private GameObject _lock;

    private PVELevel _level;

    public void Refresh(PVELevel level)
    {
        _level = level;
        _title.text = level.Title;
        PlayerManager.Instance.MyPlayer.PVELevelRecords.TryGetValue(level.Name, out var record);
        for (var i = 0; i < _stars.Length; i++)
        {
            _stars[i].enabled = record != null && i < record.Star;
        }
        _lock.SetActive(!IsUnlocked());
    }

    public void OnClick()
    {
        if (!IsUnlocked())
        {
            HintUtility.ShowHint(Language.LevelNotUnlock);
            return;
        }
        UIViewManager.ShowView(UIPveLevelAwardPreviewView.VIEW_NAME).CustomAction(_level);
    }

    private bool IsUnlocked()
    {
        var lastLevel = PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);
        return lastLevel != null && _level.AbsoluteIndex <= lastLevel.AbsoluteIndex;
    }
}
