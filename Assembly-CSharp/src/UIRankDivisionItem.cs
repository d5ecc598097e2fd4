/*
 * Shows one division-ranking entry: place, head icon, sex, nickname, division derived from
 * experience, and win rate. When its toggle turns on, it raises OnClick with itself so the owning
 * page learns which row was selected.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIRankDivisionItem : MonoBehaviour
{
    public static string RES_NAME = "Views/Rank/PFBRankDivisionItem";
    public UIRankIndex m_Index;
    public HeadIcon m_HeadIcon;
    public SexToggle m_TogSex;
    public Text m_labNickName;
    public DivsionLabel m_labDivsion;
    public Text m_labWinReate;
    public event System.Action<UIRankDivisionItem> OnClick;

    public DivisionRank m_DivisionRank;

    public void Refresh(DivisionRank DR)
    {
        m_DivisionRank = DR;
        m_Index.SetIndex((int)DR.Place);
        m_HeadIcon.Refresh(DR.HeadIcon, DR.HeadFrame);
        m_TogSex.Refresh(DR.Sex);
        m_labNickName.text = DR.NickName;
        m_labDivsion.Refresh(DR.DivisionExp );
        // WinRate is printed as-is with a percent sign appended, so 57 becomes "57%"; no scaling
        // is applied.
        m_labWinReate.text = string.Format("{0}%", DR.WinRate.ToString() );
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
