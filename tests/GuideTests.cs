using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Subsystem unlocks, the missions whose progress the client reports, and the tutorial.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class GuideTests
    {
        /// <summary>
        /// A screen whose unlocking mission is not finished is refused with a hint; once the mission advances
        /// (a check being armed) the unlock progress view shows it, and the screen opens.
        /// </summary>
        [Fact]
        public void LockedSubsystemOpensOnceItsMissionIsFinished()
        {
            var player = TestHost.EnterGameAsGuest();
            TestHost.Server.AddMissionProgress(player.UserId, "UnlockIntimacy", 0);
            Assert.True(TestHost.Pump(() => player.MissionRecords.ContainsKey("UnlockIntimacy")));

            Assert.Null(UIViewManager.ShowView(UIIntimacyView.VIEW_NAME));
            Assert.Equal(Language.SubsystemIsUnlock, HintUtility.LastHint);

            Singleton<SubSystemUnlockController>.Instance.Check();
            TestHost.Server.AddMissionProgress(player.UserId, "UnlockIntimacy", 1);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UISubsystemUnlockProgressView.VIEW_NAME)));
            Assert.True(TestHost.Pump(() => player.MissionRecords["UnlockIntimacy"].State == MissionState.Finished));
            Assert.NotNull(UIViewManager.ShowView(UIIntimacyView.VIEW_NAME));
            UIViewManager.HidView(UIIntimacyView.VIEW_NAME);
        }

        /// <summary>
        /// Opening the screen of an open-view mission reports its progress, which finishes it.
        /// </summary>
        [Fact]
        public void OpeningTheMissionViewReportsProgress()
        {
            var player = TestHost.EnterGameAsGuest();
            Assert.Equal(MissionState.Unlocked, player.MissionRecords["SideGuideSetting"].State);
            UIViewManager.ShowView(UISettingView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => player.MissionRecords["SideGuideSetting"].State == MissionState.Finished));
            UIViewManager.HidView(UISettingView.VIEW_NAME);
        }

        /// <summary>
        /// The lobby's step components report its guide's steps to a new player: the first shows the guide view, a
        /// click on its mask goes to the click step, and clicking the highlighted button finishes the guide, which is
        /// saved.
        /// </summary>
        [Fact]
        public void TheLobbyGuideRunsItsStepsForANewPlayerAndIsSaved()
        {
            TestHost.EnterGameAsGuest();
            PlayerSettings.Instance.Settings.IsOldHand = false;
            var lobby = Object.FindObjectOfType<UILobbyView>();
            // Back on top, the lobby replays its steps (the guide may have started at the first entry already).
            lobby.RereportGuideStep();
            var steps = new[] { lobby.transform.Find("guide"), lobby.transform.Find("btnFight") }.Select(t => t.GetComponent<UIGuideStep>()).ToArray();
            Assert.Equal("Lobby_Function", GuideManager.Instance.CurrentGuideName);
            // A logout since the first entry hid every view; the guide shows again from its first step.
            if (!UIViewManager.ViewIsShow(UIGuideView.VIEW_NAME))
                GuideManager.Instance.ShowGuide("Lobby_Function");
            var view = Object.FindObjectOfType<UIGuideView>();
            Assert.True(UIViewManager.ViewIsShow(UIGuideView.VIEW_NAME));
            var text = (UnityEngine.UI.Text)typeof(UIGuideView).GetField("_guideText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            Assert.Equal("欢迎来到大厅", text.text);

            var mask = (UnityEngine.UI.GuideHighlightMask)typeof(UIGuideView).GetField("m_Mask", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            mask.OnPointerClick(null);
            Assert.Equal("点这里开始", text.text);
            steps[0].OnClick();
            Assert.Equal("点这里开始", text.text);

            steps[1].OnClick();
            Assert.True(GuideManager.Instance.GuideIsComplete("Lobby_Function"));
            Assert.Contains("Lobby_Function", PlayerSettings.Instance.Settings.GuideComplete);
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIGuideView.VIEW_NAME)));
        }

        /// <summary>
        /// The old hand's choice is saved and skips to taking the default role, not to the guide fight.
        /// </summary>
        [Fact]
        public void OldHandChoiceIsSaved()
        {
            TestHost.EnterGameAsGuest();
            var view = (UISetOldHandGuideView)UIViewManager.ShowView(UISetOldHandGuideView.VIEW_NAME);
            view.OnClickOldHand();
            Assert.True(PlayerSettings.Instance.Settings.HasSetOldHandOrFresh && PlayerSettings.Instance.Settings.IsOldHand);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UITakeDefaultRoleView.VIEW_NAME) && !UIViewManager.ViewIsShow(UISetOldHandGuideView.VIEW_NAME)));
            UIViewManager.HidView(UITakeDefaultRoleView.VIEW_NAME);
            PlayerSettings.Instance.Settings.IsOldHand = false;
            PlayerSettings.Instance.Save();
        }

        /// <summary>
        /// A fresh player's choice starts the guide fight in its own view, which refuses quitting; skipping it ends
        /// the fight as a win, completes the disguise guide and leaves for taking the default role.
        /// </summary>
        [Fact]
        public void GuideFightStartsAndIsSkipped()
        {
            TestHost.EnterGameAsGuest();
            var choice = (UISetOldHandGuideView)UIViewManager.ShowView(UISetOldHandGuideView.VIEW_NAME);
            choice.OnClickFresh();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIGuideFightView.VIEW_NAME)));
            Assert.IsType<AppCore.Controllers.GuidePVPFightController>(FightManager.Instance.Controller);

            Object.FindObjectOfType<UIGuideFightView>().OnClickQuitFight();
            Assert.Equal(Language.QuitGuideFightHint, HintUtility.LastHint);
            Assert.True(UIViewManager.ViewIsShow(UIGuideFightView.VIEW_NAME));

            new SkipGuideFight().Skip(GuideManager.Instance, default);
            Assert.True(TestHost.Pump(() => FightManager.Instance.Controller == null && UIViewManager.ViewIsShow(UITakeDefaultRoleView.VIEW_NAME)));
            Assert.False(UIViewManager.ViewIsShow(UIGuideFightView.VIEW_NAME));
            Assert.True(GuideManager.Instance.GuideIsComplete("Default_Disguise0"));
            UIViewManager.HidView(UITakeDefaultRoleView.VIEW_NAME);
            UIViewManager.ShowView(UILobbyView.VIEW_NAME);
        }

        /// <summary>
        /// The notice board shows the live config's notices, one tab each, the first at once; a tab with no notice
        /// leaves the text.
        /// </summary>
        [Fact]
        public void NoticeBoardShowsTheConfigNotices()
        {
            TestHost.EnterGameAsGuest();
            Object.FindObjectOfType<UILobbyView>().OnClickNotice();
            var board = Object.FindObjectOfType<UINoticeBoardView>();
            var notices = LiveController.Instance.ClientConfig.GameNotices;
            Assert.Equal(notices[0].Content, board.m_Text.text);
            Assert.Equal(notices[1].Title, board.m_togPage[1].GetComponentInChildren<Text>().text);
            Assert.False(board.m_togPage[2].gameObject.activeSelf);

            board.OnTog1Change(true);
            Assert.Equal(notices[1].Content, board.m_Text.text);
            board.OnTog2Change(true);
            Assert.Equal(notices[1].Content, board.m_Text.text);
            UIViewManager.HidView(UINoticeBoardView.VIEW_NAME);
        }

        /// <summary>
        /// A game notice the player has not seen opens the notice board when he enters the game, once.
        /// </summary>
        [Fact]
        public void ANewGameNoticeOpensTheBoardOnce()
        {
            TestHost.EnterGameAsGuest();
            LiveController.Instance.ClientConfig.GameNoticeId = PlayerPrefs.GetInt("GameNoticeId") + 1;
            var players = PlayerController.Instance;
            var entered = 0;
            System.Action<PlayerController, int> onEnter = (sender, code) => entered++;
            players.OnEnterGame += onEnter;
            try
            {
                Assert.Equal(0, players.EnterGame(players.ServerName));
                Assert.True(TestHost.Pump(() => entered == 1 && UIViewManager.ViewIsShow(UINoticeBoardView.VIEW_NAME)));
                UIViewManager.HidView(UINoticeBoardView.VIEW_NAME);
                Assert.Equal(0, players.EnterGame(players.ServerName));
                Assert.True(TestHost.Pump(() => entered == 2));
                Assert.False(UIViewManager.ViewIsShow(UINoticeBoardView.VIEW_NAME));
            }
            finally
            {
                players.OnEnterGame -= onEnter;
            }
        }

        /// <summary>
        /// World broadcasts scroll across the broadcast view one after the other, in the order they came; the view
        /// closes after the last.
        /// </summary>
        [Fact]
        public void WorldBroadcastsScrollInTurn()
        {
            TestHost.EnterGameAsGuest();
            var shown = new List<string>();
            System.Action<UIGameNoticeItem> onComplete = item => shown.Add(((Text)Field(item, typeof(UIGameNoticeItem), "_textUI")).text);
            UIGameNoticeItem.OnComplete += onComplete;
            try
            {
                TestHost.Server.NotifyAll(new ReceiveWorldNotificationMsg { Type = WorldNotificationType.System, Content = "Maintenance at noon" });
                TestHost.Server.NotifyAll(new ReceiveWorldNotificationMsg { Type = WorldNotificationType.Game, Content = "A contest begins" });
                Assert.True(TestHost.Pump(() => shown.Count == 2 && !UIViewManager.ViewIsShow(UIGameNoticeShowView.VIEW_NAME)));
            }
            finally
            {
                UIGameNoticeItem.OnComplete -= onComplete;
            }
            Assert.Equal(new[] { "Maintenance at noon", "A contest begins" }, shown);
        }

        /// <summary>
        /// A switched button shows only while the live config's switch of its name is on when its view is made: the
        /// lobby's share button (switch off as shipped) and the bind view's.
        /// </summary>
        [Fact]
        public void SwitchButtonMaskFollowsTheConfigSwitch()
        {
            TestHost.EnterGameAsGuest();
            Assert.False(Object.FindObjectOfType<UILobbyView>().transform.Find("btnShare").gameObject.activeSelf);
            var config = LiveController.Instance.ClientConfig;
            var switches = config.ControlSwitches;
            var prefab = AppCore.Common.ResourcePool.LoadResource<GameObject>("Views/Login/UIBindPhoneNumberView");
            GameObject hidden = null, shown = null;
            try
            {
                config.ControlSwitches = new Dictionary<string, bool> { ["ShareBtn"] = false };
                hidden = Object.Instantiate(prefab);
                Assert.False(hidden.transform.Find("btnShare").gameObject.activeSelf);
                config.ControlSwitches["ShareBtn"] = true;
                shown = Object.Instantiate(prefab);
                Assert.True(shown.transform.Find("btnShare").gameObject.activeSelf);
            }
            finally
            {
                config.ControlSwitches = switches;
                Object.Destroy(hidden);
                Object.Destroy(shown);
            }
        }

        /// <summary>
        /// The share view makes the player's invite link and copies it at once.
        /// </summary>
        [Fact]
        public void ShareViewCopiesTheInviteLink()
        {
            var player = TestHost.EnterGameAsGuest();
            var view = (UIShareView)UIViewManager.ShowView(UIShareView.VIEW_NAME);
            Assert.Equal(view.m_labURL.text, GUIUtility.systemCopyBuffer);
            Assert.Equal(Language.ShareUrlCopySuccesss, HintUtility.LastHint);
            var code = System.Web.HttpUtility.ParseQueryString(new System.Uri(view.m_labURL.text).Query)["code"];
            Assert.True(ShareCode.FromString(System.Web.HttpUtility.UrlEncode(code), out var shareCode));
            Assert.Equal(player.UserId, shareCode.SharerId);
            UIViewManager.HidView(UIShareView.VIEW_NAME);
        }

        /// <summary>
        /// The share button opens the screenshot crop with the share text and the invite link's QR code; sharing
        /// saves the cropped picture for the share sheet.
        /// </summary>
        [Fact]
        public void ShareButtonCropsTheScreenWithTheQRCode()
        {
            TestHost.EnterGameAsGuest();
            var path = Application.persistentDataPath + "/screenshot.jpg";
            System.IO.File.Delete(path);
            var bind = UIViewManager.ShowView(UIBindPhoneNumberView.VIEW_NAME);
            bind.GetComponentInChildren<ShareButton>(true).OnClick();
            var view = Object.FindObjectOfType<UICropScreenView>();
            Assert.True(UIViewManager.ViewIsShow(UICropScreenView.VIEW_NAME));
            Assert.Equal(Language.ShareContent, view.m_labShareText.text);
            var qr = ((Image)Field(view, typeof(UICropScreenView), "_imgQRCode")).sprite.texture;
            var rgb = qr.GetPixels32().SelectMany(p => new[] { p.r, p.g, p.b }).ToArray();
            var decoded = new ZXing.BarcodeReaderGeneric().Decode(new ZXing.RGBLuminanceSource(rgb, qr.width, qr.height, ZXing.RGBLuminanceSource.BitmapFormat.RGB24));
            Assert.StartsWith("https://127.0.0.1/download?code=", decoded.Text);

            view.OnClickShare();
            Assert.True(System.IO.File.Exists(path));
            UIViewManager.HidView(UICropScreenView.VIEW_NAME);
            UIViewManager.HidView(UIBindPhoneNumberView.VIEW_NAME);
        }

        /// <summary>
        /// The division share view shows itself for a moment, opens the crop with its text and screenshot, then closes;
        /// the crop saves its screenshot into the phone's pictures.
        /// </summary>
        [Fact]
        public void DivisionShareOpensTheCropThenClosesAndTheCropSavesToThePictures()
        {
            TestHost.EnterGameAsGuest();
            var saved = System.IO.Path.Combine(EngineHost.PicturesPath, "screenshot.jpg");
            System.IO.File.Delete(saved);
            UIViewManager.ShowView(UIDivisionShareView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UICropScreenView.VIEW_NAME) && !UIViewManager.ViewIsShow(UIDivisionShareView.VIEW_NAME)));
            var crop = Object.FindObjectOfType<UICropScreenView>();
            Assert.Equal(Language.ShareDivisionContent, crop.m_labShareText.text);
            Assert.True(crop.m_imgPreview.texture.width > 0 && crop.m_imgPreview.texture.height > 0);
            crop.OnClickSave();
            Assert.True(System.IO.File.Exists(saved));
            UIViewManager.HidView(UICropScreenView.VIEW_NAME);
        }

        /// <summary>
        /// Advice and bug reports go to the game with their reason: an empty text sends nothing, an answer closes the
        /// view with thanks.
        /// </summary>
        [Fact]
        public void AdviceAndBugReportsAreSent()
        {
            var player = TestHost.EnterGameAsGuest();
            var advice = (UIAdviceView)UIViewManager.ShowView(UIAdviceView.VIEW_NAME);
            var sent = TestHost.Server.Complaints.Count;
            advice.OnClickCommit();
            Assert.False(TestHost.Pump(() => TestHost.Server.Complaints.Count > sent, 300));
            var input = (InputField)Field(advice, typeof(UIAdviceView), "inputField");
            input.text = "More maps please";
            advice.OnClickCommit();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIAdviceView.VIEW_NAME)));
            Assert.Equal(Language.ThankYouForReport, HintUtility.LastHint);
            var complaint = TestHost.Server.Complaints[sent];
            Assert.Equal((player.UserId, ComplainReason.Advice, "More maps please"), (complaint.UserId, complaint.Reason, complaint.Remark));

            var report = (UI.View.UIBugReportView)UIViewManager.ShowView(UI.View.UIBugReportView.VIEW_NAME);
            ((Toggle)Field(report, typeof(UI.View.UIBugReportView), "match")).isOn = true;
            ((InputField)Field(report, typeof(UI.View.UIBugReportView), "inputField")).text = "Matching takes long";
            report.OnClickCommit();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UI.View.UIBugReportView.VIEW_NAME)));
            Assert.Equal(ComplainReason.FightMatch, TestHost.Server.Complaints[sent + 1].Reason);
        }

        /// <summary>
        /// The video dialog plays the live config's video once it is prepared.
        /// </summary>
        [Fact]
        public void VideoDialogPlaysTheConfigVideo()
        {
            TestHost.EnterGameAsGuest();
            UIVideoDialogView.ShowVideoDialog("Bombs", "bomb.mp4");
            var view = Object.FindObjectOfType<UIVideoDialogView>();
            Assert.Equal(LiveController.Instance.ClientConfig.VideoUrl + "bomb.mp4", view.m_VP.url);
            Assert.True(TestHost.Pump(() => view.m_VP.isPlaying));
            UIViewManager.HidView(UIVideoDialogView.VIEW_NAME);
        }

        /// <summary>
        /// The effect overlay runs its action once open and closes itself after the time given.
        /// </summary>
        [Fact]
        public void EffectOverlayRunsItsActionAndCloses()
        {
            TestHost.EnterGameAsGuest();
            var ran = false;
            UIEffectSceneView.Show(() => ran = true, 0.5f);
            Assert.True(TestHost.Pump(() => ran));
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIEffectSceneView.VIEW_NAME)));
        }

        /// <summary>
        /// The survey button shows while its mission is finished, its award taken or not, and hides before; a click
        /// opens the live config's survey and marks it read. The lobby's group button opens the live config's group.
        /// </summary>
        [Fact]
        public void SurveyAndGroupLinksOpen()
        {
            var player = TestHost.EnterGameAsGuest();
            var lobby = Object.FindObjectOfType<UILobbyView>();
            var survey = lobby.GetComponentInChildren<SurveyButton>(true);
            var button = ((Selectable)Field(survey, typeof(SurveyButton), "m_Button")).gameObject;
            TestHost.Server.AddMissionProgress(player.UserId, "WeeklyFight", 5);
            Assert.True(TestHost.Pump(() => player.MissionRecords.ContainsKey("WeeklyFight") && !button.activeSelf));
            TestHost.Server.AddMissionProgress(player.UserId, "WeeklyFight", 5);
            Assert.True(TestHost.Pump(() => player.MissionRecords["WeeklyFight"].State == MissionState.Finished && button.activeSelf));
            Assert.Equal(0, MissionManager.Instance.TakeMissionAward("WeeklyFight"));
            Assert.True(TestHost.Pump(() => player.MissionRecords["WeeklyFight"].State == MissionState.Taken));
            TestHost.Pump(() => false, 700);
            Assert.True(button.activeSelf);

            survey.OnClickSurvey();
            Assert.True(PlayerSettings.Instance.Settings.ReadSurvey);
            Assert.Equal(LiveController.Instance.ClientConfig.SurveyUrl, EngineHost.OpenedUrls[^1]);

            Assert.True(((Button)Field(lobby, typeof(UILobbyView), "_btnQQ")).gameObject.activeSelf);
            lobby.OnClickQQ();
            Assert.Equal(LiveController.Instance.ClientConfig.JoinQQGroupUrl, EngineHost.OpenedUrls[^1]);
        }

        private static object Field(object owner, System.Type type, string name)
        {
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
