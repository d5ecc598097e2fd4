/*
 * The lobby screen is mostly click handlers that open other views by name, plus setup on open and
 * upkeep while it stays up. DoOpenStart hooks the player head icon, shows the QQ button only when
 * a join URL is configured, fills the buffer panel, sets the VIP badge, and opens the guide
 * mission view until that mission is taken. DoCloseStart removes the hook and clears the buffer
 * panel. When the lobby returns to the top, guide steps replay, and Update keeps the VIP renew and
 * first-pay buttons matching their day checks.
 */
using UnityEngine;
using UnityEngine.UI;

using Models;
using AppCore;
using AppCore.Controllers;
using Common;

public class UILobbyView : UIBaseView
{
	public const string VIEW_NAME = "UILobbyView";

	[SerializeField]
	private UIBufferPlane m_BufferPanel;

	[SerializeField]
	private Image friendBtnHint;

	[SerializeField]
	private HeadIcon _headIcon;

	[SerializeField]//QQ加群
	private Button _btnQQ = null;

	[SerializeField]//VIP续费按钮
	private Button _btnVIPRenew = null;

	[SerializeField]//VIP首冲按钮
	private Button _btnVIPFirstPay = null;

	[SerializeField]
	private Image _imgVip = null;

	public void OnClickBtnShare()
	{
		UIViewManager.ShowView("UIShareView");
	}

	/// <summary>
	/// Opens chat on the world channel, with default(long), which is 0, as the id argument.
	/// </summary>
	public void OnClickChat()
	{
		(UIViewManager.ShowView(UIChatView.VIEW_NAME) as UIChatView).SetType(UIChatView.ChatViewType.cvtWorld, default(long));
	}
	public void OnClickVip()
	{
		// Opens the VIP view directly on its my-service page.
		UIViewManager.ShowView(UIVIPView.VIEW_NAME).CustomAction(UIVIPView.PAGE_MY_SERVICE);
	}

	public void OnClickActive()
	{
		UIViewManager.ShowView("UIActiveView");
	}

	public void OnClickFamily()
	{
		Player player = Singleton<PlayerManager>.Instance.MyPlayer;
		Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
		_ = player.FunTimes;
		_ = player.CompetitionTimes;
		_ = player.PassedPVELevelCount;
		UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
	}

	public void OnClickGrow()
	{
		UIViewManager.ShowView("UIGrowView");
	}

	public void OnClickRank()
	{
		UIViewManager.ShowView("UIRankView");
	}

	private void OnPlayerHeadIconClickEvent(HeadIcon headIcon)
	{
		// A click on the lobby head icon opens the player space view on its home tab and queries
		// the local user's info.
		var view = UIViewManager.ShowView("UIPlayerSpaceView") as UIPlayerSpaceView;
		view.CustomAction("togHome");
		view.QueryInfo(PlayerManager.MyUserId);
	}

	private void OnModifyNickName(PlayerController playerController,int code)
	{
		Waiting.Hide();
		HintUtility.ShowHintAtErrorCode(code);
	}

	/// <summary>
	/// 快速进入战斗
	/// </summary>
	public void OnClickFastEnterFight()
	{
		((CompetitionModeSettleView)UIViewManager.ShowView("CompetitionModeSettleView")).SetData(true, 750, -300);
	}

	public void OnClickNotice()
	{
		UIViewManager.ShowView("UINoticeBoardView");
	}

	public void OnClickMail()
	{
		UIViewManager.ShowView(UIMailView.VIEW_NAME);
	}

	public void OnClickSetting()
	{
		UIViewManager.ShowView(UISettingView.VIEW_NAME);
	}

	public void OnClickInTheDeveloping()
	{
		HintUtility.ShowHint(Language.InTheDeveloping);
	}

	public void OnClickShop()
	{
		UIViewManager.ShowView("UIShopView").CustomAction("togRecommend" );
	}

	public void OnClickSlot()
	{
		UIViewManager.ShowView("UISlotCardView");
	}

	public void OnClickCard()
	{
		UIViewManager.ShowView("UICardView");
	}

	public void OnClickBox()
	{
		UIViewManager.ShowView("UIBoxView");
	}

	public void OnClickBag()
	{
		UIViewManager.ShowView("UIBagView");
	}

	public void OnClickMission()
	{
		UIViewManager.ShowView("UIMissionView");
	}

	public void OnClickFriend()
	{
		// This works as a toggle: a second click hides the friend view.
		if(UIViewManager.ViewIsShow("UIFriendView"))
		{
			UIViewManager.HidView("UIFriendView");
		}
		else
		{
			UIViewManager.ShowView("UIFriendView");
		}
	}

	public void OnClickBoard()
	{
		UIViewManager.ShowView("UILoginAwardView");
	}

	/// <summary>
	/// 退出应用
	/// </summary>
	public void OnClickExitApp()
	{
		// The app quits only when the dialog reports true. Cancelling leaves it running.
		ConfirmDialogView.Confirm(Language.ExitAppHint, (confirm) => 
		{
			if(confirm)
			{
				Application.Quit();
			}
		});
	}

	/// <summary>
	/// 打开模式选择界面
	/// </summary>
	public void OnClickFight()
	{
		UIViewManager.ShowView(UIChooseFightModeView.VIEW_NAME);
	}

	public void OnClickQQ()
	{
		// DoOpenStart hides this button when the URL is empty or null, so the click only happens
		// with a configured URL.
		Application.OpenURL(Singleton<LiveController>.Instance.ClientConfig.JoinQQGroupUrl);
	}

	protected override void DoOpenStart()
	{
		base.DoOpenStart();

		_headIcon.SetIsSelf(true);
		// The handler is added here and removed in DoCloseStart, so paired opens and closes don't
		// stack handlers.
		_headIcon.OnClickEvent += OnPlayerHeadIconClickEvent;
		Misc.SetActive(_btnQQ.gameObject, !string.IsNullOrEmpty(Singleton<LiveController>.Instance.ClientConfig.JoinQQGroupUrl));


		m_BufferPanel.Init();

		var player = Singleton<PlayerManager>.Instance.MyPlayer;
		var vipLevelCfg = Singleton<VipLevelManager>.Instance.GetItem(player.VipGrowth);
		// The VIP badge reflects IsValidVip at open time only, and it is not refreshed while the
		// view stays up.
		_imgVip.gameObject.SetActive(player.IsValidVip);


		// A player without the Guide_FinalMainMission record never sees the guide view here. With
		// the record, the view opens on every lobby open until the state is Taken.
		if (player.MissionRecords.TryGetValue("Guide_FinalMainMission", out var missionRecord)) // 找到任务
		{
			if (missionRecord.State != MissionState.Taken)
			{
				UIViewManager.ShowView("UIGuideMissionView"); // 展示引导任务
			}
		}
	}

	protected override void DoCloseStart()
	{
		// The hook is removed before the base close runs, mirroring DoOpenStart.
		_headIcon.OnClickEvent -= OnPlayerHeadIconClickEvent;
		m_BufferPanel.Clear();
		base.DoCloseStart();
	}
	public override void OnChangedToTop()
	{
		base.OnChangedToTop();
		// Runs whenever the lobby becomes the top view again, for example after another view
		// closes.
		RereportGuideStep();
	}

	/// <summary>
	/// 回到大厅时候重放
	/// </summary>
	public void RereportGuideStep()
	{
		// 回到大厅需要重放引导
		var uiGuideSteps = GetComponentsInChildren<UIGuideStep>(true);
		foreach(var uiGuideStep in uiGuideSteps)
		{
			// Disabling and then re-enabling runs the component's OnDisable and OnEnable,
			// restarting it while leaving it enabled.
			var behaviour = (Behaviour)uiGuideStep;
			behaviour.enabled = false;
			behaviour.enabled = true;
		}

		// 引导手指
		var uiGuideFingerSteps = GetComponentsInChildren<UIGuideFingerStep>(true);
		foreach(var uiGuideFingerStep in uiGuideFingerSteps)
		{
			// Finger steps are replayed through their own Refresh instead of the enable toggle.
			uiGuideFingerStep.Refresh();
		}
	}

	//点击了
	public void OnClickVIPRenew()
	{
		Main.ShowVIPRenew();
	}
	//点击首冲
	public void OnClickVIPFirstPay()
	{

		Main.ShowVIPFirstPay();
	}

	public void OnClickPVE()
	{
		// The map view opens from the callback handed to UIEffectSceneView, so it appears only
		// when that effect invokes it.
		UIEffectSceneView.Show(() => UIViewManager.ShowView("UIChoosePVEMapView"), 1f);
	}

	private void Update()
	{
		// This is checked every frame, but SetActive runs only when the state differs, so each
		// button follows its day check.
		bool vipRenewDay = Main.InVIPRenewDay();
		if (vipRenewDay != _btnVIPRenew.gameObject.activeSelf)
		{
			_btnVIPRenew.gameObject.SetActive(vipRenewDay);
		}

		bool vipFirstPayDay = Main.InVIPFirstPayDay();
		if (vipFirstPayDay != _btnVIPFirstPay.gameObject.activeSelf)
		{
			_btnVIPFirstPay.gameObject.SetActive(vipFirstPayDay);
		}
	}

	public void OnClickAvatar()
	{
		UIViewManager.ShowView(UIAvatarView.VIEW_NAME);
	}

	public void OnClickGuideMission()
	{
		// There are three cases: a view not yet created is shown, a shown view is hidden, and a
		// created but hidden view is shown again.
		var uiView = UIViewManager.GetInstance().GetView("UIGuideMissionView");
		if(uiView == null)
		{
			UIViewManager.ShowView("UIGuideMissionView");
		}
		else
		{
			if(uiView.State == UIBaseView.ShowState.Show)
			{
				UIViewManager.HidView("UIGuideMissionView");
			}
			else
			{
				UIViewManager.ShowView("UIGuideMissionView");
			}
		}
	}
}
