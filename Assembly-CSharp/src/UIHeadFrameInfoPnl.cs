/*
 * Shows one head frame's icon, name, description and ownership status, and lets the player equip
 * it. Refresh stores the define name that OnClickUse later sends to the head frame manager, so it
 * must run before a use click. Show and Close only toggle the panel's GameObject.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UIHeadFrameInfoPnl : MonoBehaviour
{
    [SerializeField]
    private Image _frame;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _description;
    [SerializeField]
    private Text _expiredDate;
    private string _defineName;

    public void Refresh(string defineName)
    {
        // The name is stored before the lookup, so OnClickUse uses it even when no define is
        // found.
        _defineName = defineName;
        var define = Singleton<DefineManager>.Instance.GetDefine<HeadFrameDefine>(defineName);
        if (define != null)
        {
            SpriteAtlas atlas = SpriteAtlasHelper.GetSpriteAtlas("SpriteAtlas/PlayerHeadIcon");
            _frame.sprite = atlas.GetSprite(define.Icon);
            _name.text = define.DisplayName;
            _description.text = define.Description;
            var myPlayer = Singleton<PlayerManager>.Instance.MyPlayer;
            var misc = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
            HeadFrame headFrame;
            // A frame the player doesn't own shows the locked label instead of a duration.
            if (myPlayer.HeadFrames.TryGetValue(defineName, out headFrame))
            {
                // Math.Max clamps past expiries to zero: an expiry of 1000 with now at 1200
                // displays zero, not minus 200 seconds.
                if (headFrame.IsTimeliness)
                {
                    // ExpiredTimestamp is a Unix time in seconds; the label shows the time left.
                    _expiredDate.text = TimeSpan.FromSeconds(Math.Max(0, headFrame.ExpiredTimestamp - ServerTimestamp.Instance.Now)).ToStringWithUnit(true, false);
                }
                else
                {
                    _expiredDate.text = Language.Forever;
                }
            }
            else
            {
                _expiredDate.text = Language.MissionStateLocked;
            }
        }
    }

    public void OnClickUse()
    {
        var errorCode = Singleton<HeadFrameManager>.Instance.Use(_defineName);
        // Zero means the manager accepted the request. Any other code is shown as an error hint.
        if(errorCode == 0)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
