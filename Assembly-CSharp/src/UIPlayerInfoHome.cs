/*
 * Fills a profile panel from a PlayerInfo and lets the local player open editors for their own
 * head icon and details and change their signature. Refresh stores the shown user's id, and the
 * click handlers compare it with PlayerManager.MyUserId, so Refresh must run before them. Division
 * and score names come from lookups in DivisionManager and ScoreManager.
 */
using AppCore;
using Common;
using AppCore.Controllers;
using Models;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfoHome : MonoBehaviour
{
    public HeadIcon m_HeadIcon;
    public Text m_labNickName;
    public Text m_labID;
    public Text m_labDivsion;
    public DivsionIcon m_DivsionIcon;

    public Text m_labScoreLevel;
    public Text m_labScoreExp;

    public Toggle m_togMale;

    public Avatar m_Avatar;
    public Text m_labAge;
    public Text m_labLocation;
    public InputField m_edtMem;

    public Text m_labFunCount;
    public Text m_labFunWinRate;
    public Text m_labRankCount;
    public Text m_labRankWinRate;

    public Text m_labMaxDivsion;
    public Text m_labMaxScoreLevel;

    public Button m_btnModify;

    public DivisionStar m_DivisionStar;
    public DivisionStar m_DivisionStarMax;

    public DivsionIcon m_DivsionIconMax;
    public Text m_labPVELastLevel;

    public Text m_labPVETotalStar;
    public Text m_labFamilyName;

    public LikeButton m_btnLike;

    /// <summary>
    /// Set only by Refresh. Before the first Refresh it is 0, and OnClickID copies that value.
    /// </summary>
    private int m_UserId;

    public void OnClickID()
    {
        // Copies the id as decimal text to the system clipboard.
        GUIUtility.systemCopyBuffer = m_UserId.ToString();
        HintUtility.ShowHint(Language.UserIdCopySuccesss);
    }

    public void OnClickHeadIcon()
    {
        // Clicks from visitors on the head icon or the modify button do nothing.
        if(m_UserId == PlayerManager.MyUserId)
        {
            UIViewManager.ShowView(UISetHeadIconView.VIEW_NAME);
        }
    }

    public void OnClickModify()
    {
        if(m_UserId == PlayerManager.MyUserId)
        {
            UIViewManager.ShowView(UIModifyPlayerInfoView.VIEW_NAME);
        }
    }

    public void OnEndEditMemo(string Memo)
    {
        Debug.Log(Memo.Length);
        // Signatures longer than 30 characters are rejected before any request is sent. A
        // 30-character signature passes, and a 31-character one shows the hint.
        if(Memo.Length > 30)
        {
            HintUtility.ShowHint(Language.MemoTooLong);
            return;
        }
        // Only a zero code shows the waiting indicator. Nothing in this class hides it.
        int Code = Singleton<PlayerController>.Instance.ModifySignature(Memo);
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Waiting.Show();
        }
    }

    public void Refresh(PlayerInfo Info)
    {
        m_UserId = Info.UserId;
        // Editing is enabled only for the local player. This covers the modify button, the head
        // icon's self mode and the signature field.
        bool IsSelf = Info.UserId == PlayerManager.MyUserId;
        Misc.SetActive(m_btnModify.gameObject, IsSelf);
        m_HeadIcon.SetIsSelf(IsSelf);
        m_HeadIcon.Refresh(Info.HeadIcon, Info.HeadFrame);
        m_labNickName.text = Info.NickName;
        m_labID.text = Info.UserId.ToString();
        // Current and best division names use the same lookup, keyed by DivisionExp and
        // MaxDivisionExp. Score names likewise use Score and MaxScore.
        m_labDivsion.text = Singleton<DivisionManager>.Instance.GetItem(Info.DivisionExp).Name;
        m_DivsionIcon.Refresh(Info.DivisionExp);
        m_DivisionStar.Refresh(Info.DivisionExp);
        m_labScoreLevel.text = Singleton<ScoreManager>.Instance.GetItem(Info.Score).Name;
        m_labScoreExp.text = Info.Score.ToString();
        m_togMale.isOn = Info.Sex == Sex.Male;
        m_Avatar.Refresh(Info.Fashion);
        m_labAge.text = Info.Age.ToString();
        m_labLocation.text = Info.City;
        m_edtMem.text = Info.Signature;
        m_edtMem.interactable = IsSelf;
        m_labFunCount.text = Info.FunTimes.ToString();
        // Win rates are printed as given with a percent sign, so 55 shows as "55%".
        m_labFunWinRate.text = string.Format("{0}%", Info.FunWinRate);
        m_labRankCount.text = Info.CompetitionTimes.ToString();
        m_labRankWinRate.text = string.Format("{0}%", Info.CompetitionWinRate);
        m_labMaxDivsion.text = Singleton<DivisionManager>.Instance.GetItem(Info.MaxDivisionExp).Name;
        m_labMaxScoreLevel.text = Singleton<ScoreManager>.Instance.GetItem(Info.MaxScore).Name;
        m_DivisionStarMax.Refresh(Info.MaxDivisionExp);
        m_DivsionIconMax.Refresh(Info.MaxDivisionExp);
        PVELevel PassedLevel = Singleton<PVEChapterManager>.Instance.GetLevelByName(Info.LastPassedPVELevelName);
        // When no level matches the stored name, the label is cleared.
        if (PassedLevel == null)
        {
            m_labPVELastLevel.text = string.Empty;
        }
        else
        {
            m_labPVELastLevel.text = PassedLevel.Title;
        }
        m_labPVETotalStar.text = Info.TotalPVEStar.ToString();

        // A null or empty family name shows the not-joined text.
        m_labFamilyName.text = string.IsNullOrEmpty(Info.FamilyName) ? Language.NotYetJoined : Info.FamilyName;

        // The like button gets the same user id that OnClickID copies, along with the current like
        // count.
        m_btnLike.Refresh(m_UserId, Info.LikeCount);
    }

}
