/*
 * Map selection controls for a room: series, chapter and mode dropdowns plus a difficulty label.
 * Chapter options are MapOption entries that carry a Map. A chapter change clears the difficulty
 * and raises OnTargetMapChangedEvent with the map's name, and GetChapter returns the map of the
 * current option.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using Mode = Models.GameMode;

public static class DropdownExtends {
    /// <summary>
    /// Sets the index and copies that option's text into the caption. The value must be a valid
    /// option index, or options[value] throws.
    /// </summary>
    public static Dropdown.OptionData UpdateValue(this Dropdown dropdown, int value) {
        dropdown.value = value;
        var option = dropdown.options[value];
        dropdown.captionText.text = option.text;
        return option;
    }
}

public class UIRoomOptions : MonoBehaviour {
    [SerializeField] private Dropdown _series;
    [SerializeField] private Dropdown _chapter;
    [SerializeField] private Dropdown _mode;
    [SerializeField] private Text _difficulty;

    public bool ForQueryRoom { get; private set; }
    public event Action<string> OnTargetMapChangedEvent;

    public void Init(bool forQueryRoom = false, string defaultMapName = null) {
        _difficulty.text = string.Empty;

        ForQueryRoom = forQueryRoom;
    }

    internal void Init(int series, int chapter, int gameMode) {
        _series.value = series;
        _chapter.value = chapter;
        _mode.value = gameMode;
    }

    public void SetReadOnly(bool readOnly) {
        _series.interactable = !readOnly;
        _chapter.interactable = !readOnly;
        _mode.interactable = !readOnly;
    }
    public void OnSeriesChanged(int index) {
    }

    public void OnChapterChanged(int index) {
        // The cast requires every chapter option to be a MapOption; any other OptionData throws
        // InvalidCastException.
        Map map = ((MapOption)_chapter.options[index]).Map;
        _difficulty.text = string.Empty;
        OnTargetMapChangedEvent?.Invoke(map.Name);
    }

    public Map GetChapter() {
        MapOption mapOption = (MapOption)_chapter.options[_chapter.value];

        return mapOption.Map;
    }

    protected class MapCategoryOption : Dropdown.OptionData {
    }

    protected class MapOption : Dropdown.OptionData {
        public Map Map { get; }

        public MapOption(Map map) : base(map.Title) {
            Map = map;
        }

        public MapOption(string text) : base(text) {
        }
    }
}
