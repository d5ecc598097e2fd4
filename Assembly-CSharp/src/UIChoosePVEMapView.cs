/*
 * Drives the PVE map screen. It loads one chapter's prefab into the view, refreshes each section
 * item against the player's last level, parks the avatar on the section that holds that level, and
 * scrolls to a target section on a timer tick. Section toggles report through
 * ILittleChapterItemOnClickHandler, which shows or hides the embedded UIChoosePveLevel panel.
 * Opening renders the remembered level's chapter and plays its music, and each finished fight
 * award re-renders around the fought level. Closing returns the avatar, unloads two bundles and
 * restores the main music.
 */
using Common;
using AppCore;
using AppCore.Common;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIChoosePVEMapView : UIBaseView, ILittleChapterItemOnClickHandler {
	public const string VIEW_NAME = "UIChoosePVEMapView";
	public const string COLLECT_IMAGE_BUNDLE_NAME = "collectimage";
	public const string PVE_MAP_CHOOSE_BUNDLE_NAME = "pve_bg";
    public Button m_btnPre = null;
    public Button m_btnNext = null;
    public Text m_labTitle = null;
    public GameObject m_LevelRoot = null;
    public GameObject m_Avatar = null;
    public UIChoosePveLevel _UiChoosePveLevel;
    public Text m_lastLevelTitleName;
    
    /// <summary>
    /// DoInit sets this from the player's last level, and every Refresh overwrites it, so
    /// DoOpenStart renders the level that was shown last.
    /// </summary>
    private Models.PVELevel _lastScrollToTargetLevel;
    /// <summary>
    /// This is the section item from the latest click; ResetCurrentChosenChapterItem clears it on
    /// close and on chapter change.
    /// </summary>
    private UILittleChapterItem _currentChosenLittleChapterItem;

    public void OnClickClose()
    {
        UIEffectSceneView.Show(() => { Close();});
    }

    public override void OnChangedToTop()
    {
        // The panel's Refresh uses the section it stored in Show, so it only runs while the panel
        // is visible.
        if (_UiChoosePveLevel.IsShowing())
        {
            _UiChoosePveLevel.Refresh();
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        
        _lastScrollToTargetLevel = PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        FightManager.Instance.OnNotifyFightAwardCompleted+=OnNotifyFightAwardCompleted;
        // The panel is hidden without a tween so that it never opens already showing.
        _UiChoosePveLevel.Hide(true);
        if (_lastScrollToTargetLevel!=null)
        {
            Refresh(_lastScrollToTargetLevel.Chapter,_lastScrollToTargetLevel);
        }
        
        // Like Refresh, this line checks for null.
        if (_lastScrollToTargetLevel != null)
        {
            GameMusic.GetInstance().Play(_lastScrollToTargetLevel.Chapter.BgmPath);
        }
    }

    private void OnNotifyFightAwardCompleted(FightManager arg1, Models.Map arg2)
    {
        // The fought level becomes both the chapter to show and the scroll target.
        Refresh(arg2.PVELevel.Chapter,arg2.PVELevel);
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        FightManager.Instance.OnNotifyFightAwardCompleted -= OnNotifyFightAwardCompleted;
        // This clears the chosen toggle and hides the panel, so neither carries over into the next
        // open.
        ResetCurrentChosenChapterItem();
    }
    
    protected override void DoCloseComplete()
    {
        // Refresh can parent the avatar under the pooled chapter prefab, so it is moved back here
        // before the bundles are unloaded.
        m_Avatar.transform.SetParent(this.transform);
        ResourceLoader.Instance.UnloadBundleAndAllLoadedObjects(COLLECT_IMAGE_BUNDLE_NAME);
        ResourceLoader.Instance.UnloadBundleAndAllLoadedObjects(PVE_MAP_CHOOSE_BUNDLE_NAME);
        GameMusic.GetInstance().Play("Art/Music/MainBgm_loop");

        base.DoCloseComplete();
    }

    void ILittleChapterItemOnClickHandler.OnClick(UILittleChapterItem item,bool onChosen)
    {
        // The item is stored on deselect too, so a later reset can still clear its toggle.
        _currentChosenLittleChapterItem = item;
        if (onChosen)
        {
            _UiChoosePveLevel.Show(item);
        }
        else
        {
            _UiChoosePveLevel.Hide(false);
        }
    }

    /// <summary>
    /// m_Chapter is the chapter being rendered; OnClickNext and OnClickPre navigate from it.
    /// m_PFBLevels is its pooled prefab instance, freed on the next Refresh.
    /// </summary>
    private PVEChapter m_Chapter;
    private GameObject m_PFBLevels;

	public void Refresh(PVEChapter chapter,PVELevel scrollToTargetLevel)
	{
	    _lastScrollToTargetLevel = scrollToTargetLevel;

		// The avatar stays hidden unless a section in this chapter contains the player's last
		// level.
		Misc.SetActive(m_Avatar.gameObject, false);
		m_labTitle.text = chapter.Title;

		Misc.SetActive(m_btnNext.gameObject, chapter.Next != null);
		Misc.SetActive(m_btnPre.gameObject, chapter.Prior != null);
		if(m_PFBLevels != null)
		{
            // The avatar is detached first so that freeing the old prefab does not take the avatar
            // into the pool with it.
            m_Avatar.transform.SetParent(this.transform);
            GameObjectPool.Free(m_PFBLevels);
			m_PFBLevels = null;
		}
		m_Chapter = chapter;
		m_PFBLevels = GameObjectPool.Allocate(m_Chapter.Prefab);
		m_PFBLevels.gameObject.SetActive(true);
		m_PFBLevels.transform.SetParent(this.transform);
		m_PFBLevels.transform.localScale = Vector3.one;
		m_PFBLevels.transform.localPosition = Vector3.zero;
		// As first sibling, the prefab draws behind the rest of this view's UI.
		m_PFBLevels.transform.SetAsFirstSibling();
		var rect = m_PFBLevels.GetComponent<RectTransform>();
		// Zero inset and zero size on all four edges, with anchors set to 0..1, stretch the prefab
		// to fill this view exactly.
		rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, 0f);
		rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0f, 0f);
		rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0f, 0f);
		rect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0f, 0f);
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;

		var lastPlayerLastLevel = PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);
		m_lastLevelTitleName.text = lastPlayerLastLevel.Title;
        
		var chapterItems = m_PFBLevels.GetComponentsInChildren<UILittleChapterItem>();
        UILittleChapterItem scrollTo = null;
        for (var j = 0;j < chapterItems.Length; j++)
		{
			UILittleChapterItem pveLevel = chapterItems[j];
			Misc.SetActive(pveLevel.gameObject, true);

		    pveLevel.Refresh(lastPlayerLastLevel);


		    // If several sections contain the target, the last one found is used.
		    if (pveLevel.IsIn(scrollToTargetLevel))
		    {
                scrollTo = pveLevel;
            }
            if (pveLevel.IsIn(lastPlayerLastLevel))
            {
                Misc.SetActive(m_Avatar.gameObject, true);

                m_Avatar.transform.SetParent(pveLevel.transform);
                m_Avatar.transform.localPosition = Vector3.zero;
                m_Avatar.transform.localScale = Vector3.one;
            }
		}

	    // The scroll runs once, on the first timer tick: the handler unsubscribes itself and
	    // destroys the timer.
	    var timer = TimerFactory.Instance.Create(TimerType.Unity);
	    System.Action<ITimer> onTick = null;
	    onTick = t =>
	    {
	        t.OnTick -= onTick;
	        if (scrollTo!=null)
	        {
                var tempRect = scrollTo.transform.parent.parent.GetComponent<RectTransform>();
	            var canvasScale = UIViewManager.GetInstance()._Canvas.transform.localScale;
                // The item's horizontal offset from its grandparent rect is divided by that rect's
                // width in world units. For example, an offset of (500 - 100) over 1000 × 0.5
                // gives 0.8, used as the scrollbar value.
                var anchorPosX= (scrollTo.transform.position.x - tempRect.position.x) / (tempRect.rect.width * canvasScale.x);
                m_PFBLevels.GetComponentInChildren<ScrollRect>().horizontalScrollbar.value = anchorPosX;
            }
	        t.Destroy();
	    };
	    timer.OnTick += onTick;
	    timer.Interval = 100;
	    timer.Active = true;
    }

	public void OnClickNext () {
		if(m_Chapter.Next != null)
		{
		    var playerLastLevel = PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);
            // The next chapter opens only if the player's last level is in it or beyond. With the
            // last level in chapter index 2, moving from chapter 1 to chapter 2 is allowed; with
            // it in index 1, the hint shows instead.
            if (playerLastLevel.Chapter.Index>=m_Chapter.Next.Index)
            {
                ResetCurrentChosenChapterItem();
                Refresh(m_Chapter.Next,m_Chapter.Next.Levels[0]);
            }
		    else
		    {
		        HintUtility.ShowHint(Language.LevelNotUnlock);
		    }
		}
	}

	public void OnClickPre () {
		if(m_Chapter.Prior != null)
		{
		    ResetCurrentChosenChapterItem();
            // Moving back is never gated, and the view scrolls to the first level of the prior
            // chapter.
            Refresh(m_Chapter.Prior,m_Chapter.Prior.Levels[0]);
        }
	}

	public void OnClickSetup () {
		UIViewManager.ShowView(UISettingView.VIEW_NAME);
	}
	//点击头像
	public void OnClickAvatar()
	{
        // Refresh parents the avatar under the section that holds the last level, so flipping that
        // section's toggle acts like clicking the section.
        var littleChapter = m_Avatar.GetComponentInParent<UILittleChapterItem>();
	    littleChapter.IsChosen = !littleChapter.IsChosen;
	}

    //点击章节
    public void OnClickChapter()
    {
        UIViewManager.ShowView(UIChoosePVEChapterView.VIEW_NAME);
    }
    //点击分享
    public void OnClickShare()
    {
        UICropScreenView.ShowCropScreenView(Language.ShareContent);
    }
    //点击关卡图鉴
    public void OnClickCollectImage()
    {
        UIViewManager.ShowView("UICollectImageStartView");
    }

	//点击帮助
	public void OnClickHelp()
	{
		UIViewManager.ShowView(UIPVEHelpView.VIEW_NAME);
	}

    public void OnClickEnterLastLevel()
	{
        //进入上次打的关卡
        var pveLevel=PVEChapterManager.Instance.GetLevelByName(PlayerManager.Instance.MyPlayer.LastPVELevelName);

        // ShowView returns the opened view, which receives the level through CustomAction.
        UIBaseView uiBaseView = UIViewManager.ShowView(UIPveLevelAwardPreviewView.VIEW_NAME);
        uiBaseView.CustomAction(pveLevel);
	}

    void ResetCurrentChosenChapterItem()
    {
        // Clearing the toggle without notify keeps OnClick from firing, and the panel is hidden
        // directly instead.
        _currentChosenLittleChapterItem?.SetNotChosenWithoutNotify();
        _currentChosenLittleChapterItem = null;
        _UiChoosePveLevel.Hide(true);
    }

}
