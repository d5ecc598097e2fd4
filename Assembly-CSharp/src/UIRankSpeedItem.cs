/*
 * One row of the speed ranking. Refresh keeps the given LineGridRace in m_LGR and copies its map
 * name, head icon, sex, nick name and duration into the row's widgets; OnClickItem reports the row
 * through OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;
using AppCore;
using Models;

public class UIRankSpeedItem : MonoBehaviour {
    public static string RES_NAME = "Views/Rank/PFBRankSpeedItem";
    public Text m_LabMap;
    public Text m_labSpeed;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;

    public LineGridRace m_LGR;
    public event Action<UIRankSpeedItem> OnClick;

    public void Refresh(LineGridRace LGR) {
        m_LGR = LGR;

        m_LabMap.text = ((Define)m_LGR.Define).DisplayName;
        m_HeadIcon.Refresh(LGR.HeadIcon, LGR.HeadFrame);
        m_TogSex.Refresh(LGR.Sex);
        m_labNickName.text = LGR.NickName;
        // Duration is read as milliseconds, so 83500 becomes a TimeSpan of 1 min 23.5 s before it
        // is formatted.
        m_labSpeed.text = System.TimeSpan.FromMilliseconds(m_LGR.Duration).ToStringWithUnit(true, true);
    }

    /// <summary>
    /// Only a switch to on raises OnClick, so a row turned off by its toggle group stays silent.
    /// </summary>
    public void OnClickItem(bool Value) {
        if (Value)
            OnClick?.Invoke(this); ;
    }
}
