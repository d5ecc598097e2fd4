/*
 * Holds the local player's settings as an object parsed lazily from the JSON string stored on the
 * player. Reading Settings parses and caches it. Save serializes the cache and sends it through
 * PlayerController. Init subscribes to settings-update results and player changes, both of which
 * can drop the cache so the next read parses again. UnInit removes those handlers.
 */
using Common;
using AppCore;
using AppCore.Controllers;
using UnityEngine;
using Newtonsoft.Json;
using Models;
using System;
using System.Collections.Generic;

public class PlayerSettings : Singleton<PlayerSettings>
{
    /// <summary>
    /// Null means not loaded yet, and it is reset on player change or on a failed settings update.
    /// </summary>
    private Setting _settings;
    public Setting Settings
    {
        get
        {
            if (_settings == null)
            {
                try
                {
                    // JSON that deserializes to null is replaced with empty defaults.
                    _settings = JsonConvert.DeserializeObject<Setting>(Singleton<PlayerManager>.Instance.MyPlayer.Settings) ?? new Setting();
                }
                catch (Exception e)
                {
                    // Unparsable data is logged and replaced by defaults, which the next Save
                    // would send in place of the stored string.
                    Debug.LogError(e);
                    _settings = new Setting();
                }
                finally
                {
                    // This runs after either path, so callers can use the three sets without null
                    // checks, even when the stored JSON lacks them.
                    if (_settings.GuideComplete == null)
                    {
                        _settings.GuideComplete = new HashSet<string>();
                    }
                    if (_settings.PlayedStoryLine == null)
                    {
                        _settings.PlayedStoryLine = new HashSet<string>();
                    }
                    if (_settings.ClickedNames == null)
                    {
                        _settings.ClickedNames = new HashSet<string>();
                    }
                }
            }
            return _settings;
        }
    }


    void OnModifySettings(PlayerController playerController, int errorCode)
    {
        if (errorCode != 0)
        {
            // A rejected update drops the cache, so the next read rebuilds it from the player's
            // stored string and discards unsent local changes.
            _settings = null;
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }
    public void Init()
    {
        Singleton<PlayerController>.Instance.OnModifySettings += OnModifySettings;
        Singleton<PlayerManager>.Instance.OnMyPlayerChanged += OnMyPlayerChanged;
    }

    public void UnInit()
    {
        Singleton<PlayerManager>.Instance.OnMyPlayerChanged -= OnMyPlayerChanged;
        Singleton<PlayerController>.Instance.OnModifySettings -= OnModifySettings;
    }

    void OnMyPlayerChanged(PlayerManager sender, Player oldValue, Player newValue)
    {
        _settings = null;
    }
    public void Save()
    {
        // Nothing is sent if Settings has not been read since the cache was last reset.
        if (_settings != null)
        {
            string json = JsonConvert.SerializeObject(_settings);
            HintUtility.ShowHintAtErrorCode(Singleton<PlayerController>.Instance.ModifySettings(json));
        }
    }
    public class Setting
    {
        public bool CompetitionMapUnlocked { get; set; }

        /// <summary>
        /// It is not serialized, so it goes back to false each time the settings are parsed again.
        /// </summary>
        [JsonIgnore]
        public bool GuidePassed { get; set; }

        public HashSet<string> GuideComplete { get; set; }

        public string CurrentGuideName { get; set; }

        public HashSet<string> PlayedStoryLine { get; set; }

        public HashSet<string> ClickedNames { get; set; }

        public bool ReadSurvey { get; set; }
        public bool HasSetOldHandOrFresh { get; set; }
        public bool IsOldHand { get; set; }
    }
}
