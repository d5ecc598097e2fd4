/*
 * Drives a page-flipping collection book. Init subscribes to the chapter book's cover-award event,
 * moves to paper 1, and refreshes the UI and every child UICollectImageItem. Clear removes that
 * subscription, so the two calls must be paired. The page buttons ask AutoFlip to flip within
 * m_MinPage..m_MaxPage, and the flip callbacks cover the screen with a waiting overlay until the
 * flip ends and the UI refreshes. The award button either requests the cover award or previews it,
 * and the request's answer arrives in OnTakeCoverAward.
 */
using AppCore;
using DG.Tweening;
using System;
using UnityEngine;

public class UICollectImagePanel : MonoBehaviour
{
    public const string VIEW_NAME = "UICollectImageView";
    public AutoFlip m_AF;
    public BookPro m_Book;
    public GameObject m_pnlAward;
    public UnityEngine.UI.Scrollbar m_slBar;
    public UnityEngine.UI.Text m_labProcess;
    public UnityEngine.UI.Button m_btnNext;
    public UnityEngine.UI.Button m_btnPre;

    public int m_MaxPage;
    public int m_MinPage;

    public GameObject m_Effect;
    public UnityEngine.UI.Button m_btnTakeAward;

    public void Init()
    {
        Common.Singleton<AppCore.ChapterBook>.Instance.OnTakeCoverAward += OnTakeCoverAward;
        m_Book.CurrentPaper = 1;
        RefreshUI();
        foreach (var item in GetComponentsInChildren<UICollectImageItem>())
        {
            item.Refresh();
        }
    }


    public void Clear()
    {
        Common.Singleton<AppCore.ChapterBook>.Instance.OnTakeCoverAward -= OnTakeCoverAward;
    }


    public void OnClickShare()
    {
        UICropScreenView.ShowCropScreenView(Language.ShareContent);
    }


    /// <summary>
    /// Runs when the award request answers. It hides the overlay shown by OnClickTakeAward and
    /// shows the awards only when Error is 0.
    /// </summary>
    private void OnTakeCoverAward(AppCore.ChapterBook arg1, int Error, Models.ChapterCoverDefine Define)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            UIAwardView.ShowAwardView(Define.Awards, Language.GetAward);
        }
    }

    #region Action
    public void OnFlipBegin()
    {
        Waiting.ShowEmpty();
    }

    public void OnFlipEnd()
    {
        RefreshUI();
        Waiting.Hide();
    }

    #endregion Action

    /// <summary>
    /// Odd page indices are chapter start pages, for example 3 % 2 = 1.
    /// </summary>
    private bool isChapterStartPage(int PageIndex)
    {
        return (PageIndex % 2) > 0;
    }

    /// <summary>
    /// Maps a page to a zero-based chapter index. Page 3 gives 3/2 = 1 and page 4 gives (4-1)/2 =
    /// 1, so each odd page and the even page after it share a chapter. Pages 1 and 2 map to chapter
    /// 0.
    /// </summary>
    private int GetChapterIndex(int PageIndex)
    {
        if (isChapterStartPage(PageIndex))
        {
            return PageIndex / 2;
        }
        else
        {
            return (PageIndex - 1) / 2;
        }
    }
    /// <summary>
    /// On start pages the award panel is hidden. The navigation buttons show only away from the
    /// page limits. On even pages the chapter's cover is looked up in the player's covers and the
    /// bar is set to Progress/MaxProgress, so 3 of 12 gives a size of 0.25. The float cast keeps
    /// that ratio fractional. The finished effect is toggled only when the cover is found. Chapters
    /// needs an entry for every page pair up to m_MaxPage.
    /// </summary>
    private void RefreshUI()
    {
        var Start_Page_Current = isChapterStartPage(m_Book.currentPaper);
        Misc.SetActive(m_pnlAward.gameObject, !Start_Page_Current);
        m_btnNext.gameObject.SetActive(m_Book.currentPaper < m_MaxPage);
        m_btnPre.gameObject.SetActive(m_Book.currentPaper > m_MinPage);


        if (!Start_Page_Current)
        {
            int ChapterIndex = GetChapterIndex(m_Book.currentPaper);
            var Me = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer;

            string cover = Common.Singleton<Models.PVEChapterManager>.Instance.Chapters[ChapterIndex].ChapterCover;
            Models.ChapterCover scheme;
            bool find = Me.ChapterCovers.TryGetValue(cover, out scheme);

            float process = 0;
            if (find)
            {
                process = (float)scheme.Progress / scheme.MaxProgress;
                m_labProcess.text = string.Format("{0}/{1}", scheme.Progress.ToString(), scheme.MaxProgress.ToString());
                Misc.SetActive(m_Effect, scheme.State == Models.ChapterCoverState.Finished);
            }
            else
            {
                Debug.LogError("not found chapter cover:" + cover);
                m_labProcess.text = "Error";
            }

            m_slBar.size = process;
        }

    }

    public void OnClickPre()
    {
        // Bounds are checked here as well as by hiding the button, so a flip only starts inside
        // the page range.
        if (m_Book.CurrentPaper > m_MinPage)
        {
            m_AF.FlipLeftPage();
        }
    }

    public void OnClickNext()
    {
        if (m_Book.CurrentPaper < m_MaxPage)
        {
            m_AF.FlipRightPage();
        }
    }

    /// <summary>
    /// When the cover is Finished (its award not yet taken) this requests the award; in any other
    /// state it only previews the awards.
    /// </summary>
    public void OnClickTakeAward()
    {
        int ChapterIndex = GetChapterIndex(m_Book.currentPaper);
        var Me = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer;

        string cover = Common.Singleton<Models.PVEChapterManager>.Instance.Chapters[ChapterIndex].ChapterCover;
        Models.ChapterCover scheme;
        // If the player has no record for this cover, the click does nothing.
        if (Me.ChapterCovers.TryGetValue(cover, out scheme))
        {
            if (scheme.State == Models.ChapterCoverState.Finished)
            {
                // A nonzero code is shown as a hint straight away. With 0, the waiting overlay
                // stays up until OnTakeCoverAward hides it.
                int ErrorCode = Common.Singleton<AppCore.ChapterBook>.Instance.TakeCoverAward(cover);
                HintUtility.ShowHintAtErrorCode(ErrorCode);
                if (ErrorCode == 0)
                {
                    Waiting.Show();
                }

            }
            else
            {
                UIAwardView.ShowAwardView(scheme.Define.Awards, Language.AwardPreview);
            }
        }
    }
}
