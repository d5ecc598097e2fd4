/*
 * Shows one score-ranking entry: place, head icon, sex, nickname, a level badge and the raw score,
 * and win rate. Turning its toggle on raises OnClick with this row.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

public class UIRankScoreItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Rank/PFBRankScoreItem";
    public UIRankIndex m_Index;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;
    public ScoreLevelLabel m_labScoreLevel;
    public Text m_LabScore;
    public Text m_labWinReate;
    public event System.Action<UIRankScoreItem> OnClick;

    public ScoreRank m_ScoreRank;

    public void Refresh(ScoreRank SR)
    {
        m_ScoreRank = SR;
        m_Index.SetIndex((int)SR.Place);
        m_HeadIcon.Refresh(SR.HeadIcon, SR.HeadFrame);
        m_TogSex.Refresh(SR.Sex);
        this.m_labNickName.text = SR.NickName;
        // The same Score drives both the level badge and the numeric text.
        this.m_labScoreLevel.Refresh(SR.Score);
        this.m_LabScore.text = SR.Score.ToString();
        // WinRate is printed unscaled with "%" appended, so 63 shows as "63%".
        this.m_labWinReate.text = string.Format("{0}%", SR.WinRate.ToString());
    }

    public void OnClickItem(bool Value)
    {
        if (Value)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }
}
