/*
 * Popup shown for a mission that unlocks a subsystem. CustomAction takes the MissionRecord, finds
 * its name in _missionNames and puts the icon and name textures at that index onto two materials.
 * It then shows the first follow-up mission's name and icon, or hides that panel when there is
 * none. Opening hides _other; once opening completes, the sound plays and _other appears after
 * _otherDelaySec seconds of real time.
 */
using System.Collections;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UISubsystemUnlockHintView : UIBaseView
{
    public static string VIEW_NAME = "UISubsystemUnlockHintView";

    /// <summary>
    /// _missionNames, _iconTextures and _nameTextures are parallel arrays: entry i of each belongs
    /// to the same mission. The texture arrays therefore need at least as many entries as names.
    /// </summary>
    [SerializeField]
    private string[] _missionNames;

    [SerializeField]
    private Texture[] _iconTextures;

    [SerializeField]
    private Texture[] _nameTextures; 

    [SerializeField]
    private GameObject _nextSubsystem;

    [SerializeField]
    private Image _nextSubsystemIcon;

    [SerializeField]
    private Text _nextSubsystemName;
    
    [SerializeField]
    private Material _iconMaterial;

    [SerializeField]
    private Material _nameMaterial;

    [SerializeField]
    private float _otherDelaySec;

    [SerializeField]
    private GameObject _other;

    [SerializeField]
    private string _soundClipName;

    [SerializeField]
    private EffectSound _effectSound;

    /// <summary>
    /// Linear search that returns the first matching index, or -1 when the name is absent.
    /// </summary>
    private int GetIndex(string missionName)
    {
        for (int i = 0; i < _missionNames.Length; i++)
        {
            if (_missionNames[i] == missionName)
            {
                return i;
            }
        }
        return -1;
    }

    public override void CustomAction(object param)
    {
        base.CustomAction(param);
        // Parameters of any other type do nothing beyond the base call.
        if (param is MissionRecord record)
        {
            var index = GetIndex(record.DefineName);
            if (index == -1)
            {
                Debug.LogError(record.DefineName + "'s icon not found");
                return;
            }

            // Assigns the texture to the material assets themselves, so every graphic using these
            // materials shows it.
            _iconMaterial.mainTexture = _iconTextures[index];
            _nameMaterial.mainTexture = _nameTextures[index];

            if (record.Define.NextMissions.Length > 0)
            {
                // Only the first follow-up mission is shown, however many there are.
                var nextMission = record.Define.NextMissions[0];
                var mDefine = DefineManager.Instance.GetDefine<MissionDefine>(nextMission);
                _nextSubsystemName.text = mDefine.DisplayName;
                _nextSubsystemIcon.sprite = SpriteAtlasHelper.GetSprite(mDefine.SpriteAtlas, mDefine.AwardIcon);
                _nextSubsystem.SetActive(true);
            }
            else
            {
                _nextSubsystem.SetActive(false);
            }
        }
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        _other.SetActive(false);
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        _effectSound.Play(_soundClipName);
        StartCoroutine(ShowOther(_other, _otherDelaySec));
    }

    private IEnumerator ShowOther(GameObject other, float otherDelaySec)
    {
        // Waits in real time, so a changed Time.timeScale does not stretch or pause the delay.
        yield return new WaitForSecondsRealtime(otherDelaySec);
        other.SetActive(true);
    }
}
