using System.Linq;
using AppCore;
using Common;
using Models;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class ProfileTests
    {
        private static T Show<T>(string viewName) where T : UIBaseView
        {
            return (T)UIViewManager.ShowView(viewName);
        }

        private static void Confirm()
        {
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME)));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
        }

        [Fact]
        public void AnotherPlayersInfoAndSpaceShowAndHeIsLikedOnceAskedToBeFriendsBlockedAndReported()
        {
            var me = TestHost.EnterGameAsGuest();
            var name = "Spaced" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            var other = TestHost.Server.AddPlayer(name);
            var info = Show<UIPlayerInfoView>(UIPlayerInfoView.VIEW_NAME);
            info.Refresh(other);
            Assert.True(TestHost.Pump(() => info.m_labNickName.text == name));
            Assert.Equal(Language.Offline, info.m_labOnline.m_labText.text);

            info.m_btnLike.OnClick();
            Assert.True(TestHost.Pump(() => me.HasLiked(other)));
            Assert.Equal(1, TestHost.Server.WithState(s => s.FindPlayer(other).LikeCount));
            Assert.False(info.m_btnLike.m_BtnLike.interactable);

            info.OnClickAddFriend(true);
            Assert.True(TestHost.Pump(() => Singleton<FriendManager>.Instance.Friends.TryGetValue(other, out var f) && f.State == FriendState.RequestAdd));
            info.OnClickTogBlock(true);
            Assert.True(TestHost.Pump(() => Singleton<BlockManager>.Instance.Blocks.ContainsKey(other) && info.m_togBlock.isOn));
            info.OnClickTogBlock(false);
            Assert.True(TestHost.Pump(() => !Singleton<BlockManager>.Instance.Blocks.ContainsKey(other)));

            info.OnClickComplain();
            var complain = UnityEngine.Object.FindObjectOfType<UI.View.UIComplainView>();
            complain.m_edtText.text = "cheats";
            complain.OnClickSumit();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UI.View.UIComplainView.VIEW_NAME)));
            Assert.Contains(TestHost.Server.Complaints, c => c.UserId == me.UserId && c.TargetId == other && c.Remark == "cheats");

            info.OnClickHome();
            var space = UnityEngine.Object.FindObjectOfType<UIPlayerSpaceView>();
            Assert.True(TestHost.Pump(() => space.m_InfoHome.m_labNickName.text == name));
            Assert.False(space.m_InfoHome.m_edtMem.interactable);
            Assert.Equal("1", space.m_InfoHome.m_btnLike.m_labCount.text);
            TestHost.Server.WithState(s => s.FindPlayer(other).AchievementRecords["AchievementPVE"] = new AchievementRecord
            {
                SyncId = s.NewSyncId(), UserId = other, DefineName = "AchievementPVE", State = AchievementState.Finished,
            });
            space.OnClickHonour(true);
            var honours = space.m_HonourPage;
            UIHonourItem honour = null;
            Assert.True(TestHost.Pump(() => (honour = honours.m_ItemRoot.GetComponentsInChildren<UIHonourItem>().SingleOrDefault(i => i.m_labName.text == "闯关达人")) != null));
            Assert.Equal("1/4", honours.m_labCount.text);
            honour.OnClick();
            var honourInfo = UnityEngine.Object.FindObjectOfType<UIHonourItemInfoView>();
            Assert.Equal("闯关达人", honourInfo.m_labName.text);
            honourInfo.Close();
            space.Close();
        }

        private static T Field<T>(object target, string name) where T : class
        {
            return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target) as T;
        }

        private static System.Collections.Generic.List<T> Rows<T>(UnityEngine.UI.ScrollRect list) where T : UnityEngine.Component
        {
            return Enumerable.Range(0, list.content.childCount).Select(i => list.content.GetChild(i).GetComponent<T>()).ToList();
        }

        [Fact]
        public void ABuiltinHeadIconAndAnOwnedHeadFrameAreUsedFromTheSetHeadIconView()
        {
            var me = TestHost.EnterGameAsGuest();
            var view = Show<UISetHeadIconView>(UISetHeadIconView.VIEW_NAME);
            view.OnClickSetHeadIcon(true);
            var icons = Rows<SystemHeadIconItem>(Field<UnityEngine.UI.ScrollRect>(Field<UIHeadIconPnl>(view, "_headIconPnl"), "_systemHeadIconScrollRect"));
            var other = icons.First(i => Field<string>(i, "_defineName") != me.HeadIcon);
            other.OnClick();
            Assert.True(TestHost.Pump(() => me.HeadIcon == Field<string>(other, "_defineName")));

            view.OnClickSetHeadFrame(true);
            var framePnl = Field<UIHeadFramePnl>(view, "_headFramePnl");
            var vip = Rows<HeadFrameItem>(Field<UnityEngine.UI.ScrollRect>(framePnl, "_scrollRect")).Single(i => Field<string>(i, "_defineName") == "VipHeadFrame");
            vip.OnClick();
            var info = Field<UIHeadFrameInfoPnl>(framePnl, "_uiHeadFrameInfoPnl");
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(Language.MissionStateLocked, Field<UnityEngine.UI.Text>(info, "_expiredDate").text);
            info.OnClickUse();
            Assert.True(TestHost.Pump(() => HintUtility.LastHint == ErrorCode.ToString(Server.ProfileErrorCode.NotOwned)));
            TestHost.Server.WithState(s => s.FindPlayer(me.UserId).HeadFrames["VipHeadFrame"] = new HeadFrame { DefineName = "VipHeadFrame", UserId = me.UserId });
            info.OnClickUse();
            Assert.True(TestHost.Pump(() => me.HeadFrame == "VipHeadFrame"));
            view.Close();

            var likeFrames = Show<UILikeHeadFrameView>(UILikeHeadFrameView.VIEW_NAME);
            Assert.Equal(1, likeFrames.m_ItemRoot.transform.childCount);
            likeFrames.Close();
        }

        [Fact]
        public void ARoleIsWornFromTheAvatarViewAndAnOwnedFashionPutOnIt()
        {
            var me = TestHost.EnterGameAsGuest();
            foreach (var name in new[] { "RoleBoy", "FashionBoy1", "RoleGirl", "FashionGirl1" })
                TestHost.Server.GiveDisguise(me.UserId, name);
            Assert.True(TestHost.Pump(() => me.Disguises.ContainsKey("RoleBoy") && me.Disguises.ContainsKey("RoleGirl")));
            var view = Show<UIAvatarView>(UIAvatarView.VIEW_NAME);
            UIAvatarItem Role(string name) => Enumerable.Range(0, view.m_AvatarPage.m_ItemRoot.transform.childCount)
                .Select(i => view.m_AvatarPage.m_ItemRoot.transform.GetChild(i).GetComponent<UIAvatarItem>()).Single(i => i.m_Define.Name == name);
            Role("RoleBoy").OnClickUse();
            Assert.True(TestHost.Pump(() => me.Fashion == "FashionBoy1"));
            Role("RoleGirl").OnClickUse();
            Assert.True(TestHost.Pump(() => me.Fashion == "FashionGirl1"));

            Role("RoleGirl").OnClickChangeCloth();
            var page = view.m_AvatarPage.m_FashionPage;
            Assert.True(page.gameObject.activeSelf);
            UIFasionItem Fashion(string name) => Enumerable.Range(0, page.m_ItemRoot.transform.childCount)
                .Select(i => page.m_ItemRoot.transform.GetChild(i).GetComponent<UIFasionItem>()).Single(i => i.m_FasionDefine.Name == name);
            Fashion("FashionGirl2").OnChangeValue(true);
            Assert.Equal("FashionGirl2", page.m_AvatarItem.m_imgBig.sprite.name);
            TestHost.Server.GiveDisguise(me.UserId, "FashionGirl2");
            Assert.True(TestHost.Pump(() => Fashion("FashionGirl2").m_Fasion != null));
            Fashion("FashionGirl2").OnChangeValue(true);
            Assert.True(TestHost.Pump(() => me.Fashion == "FashionGirl2" && me.Disguises["RoleGirl"].Fashion == "FashionGirl2"));
            view.Close();
        }

        private static int _pictures;

        /// <summary>
        /// Opens the player's own album and adds a new picture from its add slot, his best score raised meanwhile to
        /// what adding needs: the phone's picker picks the picture put in its pictures folder; the photo the server
        /// made of the uploaded image.
        /// </summary>
        private static Photo AddPhoto(UIPlayerSpaceView space, Player me)
        {
            space.QueryInfo(me.UserId);
            space.OnClickPhoto(true);
            var page = space.m_PhotoPage;
            Assert.True(TestHost.Pump(() => page.m_ItemRoot.transform.childCount == 1 + me.Photos.Count));
            var slot = page.m_ItemRoot.transform.GetChild(0).GetComponent<UIPhotoItem>();
            var picture = new UnityEngine.Texture2D(4, 3);
            picture.SetPixel(0, 0, new UnityEngine.Color(++_pictures / 255f, 0, 0));
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(UnityEngine.EngineHost.PicturesPath, "picture" + _pictures + ".png"), picture.EncodeToPNG());
            var ids = me.Photos.Keys.ToList();
            var score = me.MaxScore;
            TestHost.Server.SetMaxScore(me.UserId, 1000);
            Assert.True(TestHost.Pump(() => me.MaxScore == 1000));
            slot.OnClickAdd();
            Assert.True(TestHost.Pump(() => me.Photos.Count > ids.Count && page.m_ItemRoot.transform.childCount == 1 + me.Photos.Count));
            TestHost.Server.SetMaxScore(me.UserId, score);
            Assert.True(TestHost.Pump(() => me.MaxScore == score));
            return me.Photos.Values.Single(p => !ids.Contains(p.Id));
        }

        [Fact]
        public void APictureIsUploadedToTheAlbumShownLikedOnAnotherPlayersAlbumAndRemoved()
        {
            var me = TestHost.EnterGameAsGuest();
            var space = Show<UIPlayerSpaceView>(UIPlayerSpaceView.VIEW_NAME);
            space.QueryInfo(me.UserId);
            space.OnClickPhoto(true);
            var page = space.m_PhotoPage;
            Assert.True(TestHost.Pump(() => page.m_ItemRoot.transform.childCount == 1 + me.Photos.Count));
            page.m_ItemRoot.transform.GetChild(0).GetComponent<UIPhotoItem>().OnClickAdd();
            Assert.Equal(string.Format(Language.CantUsePhoto, Singleton<ScoreManager>.Instance.GetItem(1000).Name), HintUtility.LastHint);

            var photo = AddPhoto(space, me);
            Assert.Equal(ImageState.Unreview, photo.ImageState);
            Assert.True(TestHost.Pump(() => page.m_imgRawImage.texture != null && page.m_imgRawImage.texture.width == 4));
            Assert.True(page.m_pnlSelf.activeSelf);
            page.OnClickLike();
            Assert.Equal(Language.LikeSelf, HintUtility.LastHint);

            var other = TestHost.Server.AddPlayer("Album" + System.Guid.NewGuid().ToString("N").Substring(0, 6));
            TestHost.Server.WithState(s => s.FindPlayer(other).Photos[10000 + other] = new Photo
            {
                SyncId = s.NewSyncId(), UserId = other, Id = 10000 + other, ImageName = photo.ImageName, ImageState = ImageState.Reviewed,
            });
            page.QueryItems(other);
            Assert.True(TestHost.Pump(() => page.m_pnlOther.activeSelf && page.m_labLike1.text == "0"));
            page.OnClickLike();
            Assert.True(TestHost.Pump(() => page.m_labLike1.text == "1"));
            Assert.Equal(1, TestHost.Server.WithState(s => s.FindPlayer(other).Photos[10000 + other].LikeCount));

            page.QueryItems(me.UserId);
            Assert.True(TestHost.Pump(() => page.m_pnlSelf.activeSelf));
            page.OnClickDelete();
            Confirm();
            Assert.True(TestHost.Pump(() => !me.Photos.ContainsKey(photo.Id)));
            space.Close();
        }

        [Fact]
        public void AReviewedPhotoBecomesTheHeadIconDownloadedFromTheServerAndCannotBeRemovedWhileUsed()
        {
            var me = TestHost.EnterGameAsGuest();
            var space = Show<UIPlayerSpaceView>(UIPlayerSpaceView.VIEW_NAME);
            var photo = AddPhoto(space, me);
            space.Close();
            var view = Show<UISetHeadIconView>(UISetHeadIconView.VIEW_NAME);
            var custom = Field<UnityEngine.UI.ScrollRect>(Field<UIHeadIconPnl>(view, "_headIconPnl"), "_customHeadIconScrollRect");
            view.OnClickSetHeadIcon(true);
            Assert.True(TestHost.Pump(() => custom.content.childCount == 1 + me.Photos.Values.Count(p => p.ImageState == ImageState.Reviewed)));

            TestHost.Server.ReviewImage(photo.ImageName, true);
            Assert.True(TestHost.Pump(() => photo.ImageState == ImageState.Reviewed));
            // Not in the cache any more: the list downloads the small image from the server.
            var small = Singleton<AppCore.Controllers.ImageController>.Instance.GetSmallImageName(photo.ImageName);
            System.IO.File.Delete(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "Images", small));
            view.OnClickSetHeadIcon(true);
            CustomHeadIconItem item = null;
            Assert.True(TestHost.Pump(() => (item = Rows<CustomHeadIconItem>(custom).FirstOrDefault(i => Field<Photo>(i, "_photo") == photo)) != null
                && Field<UnityEngine.UI.RawImage>(item, "m_RawImage").texture?.width == 200));
            item.OnClick();
            Assert.True(TestHost.Pump(() => me.HeadIcon == HeadIconHelper.MakePhotoHeadIcon(photo.ImageName)));
            view.Close();

            space = Show<UIPlayerSpaceView>(UIPlayerSpaceView.VIEW_NAME);
            space.QueryInfo(me.UserId);
            space.OnClickPhoto(true);
            Assert.True(TestHost.Pump(() => space.m_PhotoPage.m_pnlSelf.activeSelf));
            space.m_PhotoPage.OnClickDelete();
            Assert.Equal(Language.PhotoUsedByHeadIcon, HintUtility.LastHint);
            space.Close();
        }

        [Fact]
        public void TheCropScreenViewCropsTheScreenWithTheShareCodeAndSavesItToAFile()
        {
            TestHost.EnterGameAsGuest();
            UICropScreenView.ShowCropScreenView(Language.ShareContent);
            var view = UnityEngine.Object.FindObjectOfType<UICropScreenView>();
            Assert.True(TestHost.Pump(() => view.m_pnlPreview.activeSelf));
            var cropped = view.m_imgPreview.texture;
            Assert.True(cropped.width > cropped.height && cropped.height > 0);
            Assert.Equal(Language.ShareContent, view.m_labShareText.text);
            view.OnClickSave();
            var saved = new UnityEngine.Texture2D(2, 2);
            Assert.True(saved.LoadImage(System.IO.File.ReadAllBytes(UnityEngine.Application.persistentDataPath + "/screenshot.jpg")));
            Assert.Equal((cropped.width, cropped.height), (saved.width, saved.height));
            view.Close();
        }

        [Fact]
        public void SoundMusicAndQualityAreSavedFromEitherSettingView()
        {
            var me = TestHost.EnterGameAsGuest();
            var mission = me.MissionRecords["SideGuideSetting"];
            var firstOpen = mission.State == MissionState.Unlocked;
            var view = Show<UISettingView>(UISettingView.VIEW_NAME);
            var mini = Show<UIMiniSettingView>(UIMiniSettingView.VIEW_NAME);
            try
            {
                Assert.True(Field<UnityEngine.UI.Toggle>(view, "m_music").isOn);
                view.OnMusicValueChange(false);
                mini.OnSoundValueChange(false);
                mini.OnQualityChange(false);
                Assert.Equal((0f, 0f, 0), (UnityEngine.PlayerPrefs.GetFloat("MusicVolume"), UnityEngine.PlayerPrefs.GetFloat("SoundVolume"), UnityEngine.PlayerPrefs.GetInt("QualityLevel")));
                Assert.False(CustomConfig.RealtimeShadow);
                Assert.False(Field<UnityEngine.UI.Toggle>(mini, "m_music").isOn);
                Assert.False(Field<UnityEngine.UI.Toggle>(view, "m_sound").isOn);
                Assert.False(Field<UnityEngine.UI.Toggle>(view, "m_quality").isOn);
            }
            finally
            {
                view.OnMusicValueChange(true);
                view.OnSoundValueChange(true);
                view.OnQualityChange(true);
                mini.Close();
            }
            Assert.True(CustomConfig.RealtimeShadow);
            view.Close();
            if (firstOpen)
            {
                // Opening the view finished its side-guide mission, which the guide's test finishes the same way.
                Assert.True(TestHost.Pump(() => mission.State == MissionState.Finished));
                TestHost.Server.WithState(s => { var record = s.FindPlayer(me.UserId).MissionRecords["SideGuideSetting"]; record.State = MissionState.Unlocked; return record.Progress = 0; });
                TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = mission.SyncId, PropertyName = nameof(MissionRecord.Progress), Value = 0, Index = -1 });
                TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = mission.SyncId, PropertyName = nameof(MissionRecord.State), Value = (int)MissionState.Unlocked, Index = -1 });
                Assert.True(TestHost.Pump(() => mission.State == MissionState.Unlocked));
            }
        }

        [Fact]
        public void LoggingOutFromTheSettingViewShowsTheLoginViewAndForgetsThePassword()
        {
            var me = TestHost.EnterGameAsGuest();
            var auth = Singleton<AppCore.Controllers.AuthController>.Instance;
            var (account, password) = (auth.Account, auth.Password);
            var firstOpen = me.MissionRecords["SideGuideSetting"].State == MissionState.Unlocked;
            var view = Show<UISettingView>(UISettingView.VIEW_NAME);
            if (firstOpen)
                Assert.True(TestHost.Pump(() => me.MissionRecords["SideGuideSetting"].State == MissionState.Finished));
            view.OnClickLogout();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILoginView.VIEW_NAME) && Singleton<Network.NetClientServiceManager>.Instance.Connected));
            Assert.False(auth.IsLogined);
            Assert.False(UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME) || UIViewManager.ViewIsShow(UISettingView.VIEW_NAME));
            Assert.Equal((account, ""), (auth.Account, auth.Password));
            Assert.Equal((account, ""), (UnityEngine.PlayerPrefs.GetString("Account"), UnityEngine.PlayerPrefs.GetString("Password")));

            // Opening the view finished its side-guide mission, which the guide's test finishes the same way.
            if (firstOpen)
                TestHost.Server.WithState(s => { var record = s.FindPlayer(me.UserId).MissionRecords["SideGuideSetting"]; record.State = MissionState.Unlocked; return record.Progress = 0; });
            Assert.Equal(0, Singleton<PlatformManager>.Instance.CurrentPlatform.Login(auth.AccountType, account, password));
            Assert.True(TestHost.Pump(() => auth.IsLogined && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            Assert.Equal(me.UserId, Singleton<PlayerManager>.Instance.MyPlayer.UserId);
            Assert.Equal(MissionState.Unlocked, Singleton<PlayerManager>.Instance.MyPlayer.MissionRecords["SideGuideSetting"].State);
        }

        [Fact]
        public void TheClientSettingsBlobIsSavedOnTheServerAndAHintRemoved()
        {
            var me = TestHost.EnterGameAsGuest();
            UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<SurveyButton>(true).OnClickSurvey();
            Assert.True(TestHost.Pump(() => TestHost.Server.WithState(s => s.FindPlayer(me.UserId).Settings).Contains("\"ReadSurvey\":true")));
            Assert.True(PlayerSettings.Instance.Settings.ReadSurvey);

            TestHost.Server.GiveHint(me.UserId, HintType.VipUpLevel);
            Assert.True(TestHost.Pump(() => me.Hints.ContainsKey((int)HintType.VipUpLevel)));
            Assert.Equal(0, Singleton<AppCore.Controllers.PlayerController>.Instance.RemoveHint(HintType.VipUpLevel));
            Assert.True(TestHost.Pump(() => !me.Hints.ContainsKey((int)HintType.VipUpLevel)));
        }

        [Fact]
        public void AnOperationIsReportedToTheServersLog()
        {
            var me = TestHost.EnterGameAsGuest();
            Assert.Equal(0, Singleton<AppCore.Controllers.PlayerController>.Instance.ReportOperation(OperationLogReason.EnterBattle, "from the lobby"));
            Assert.True(TestHost.Pump(() => TestHost.Server.WithState(s => s.OperationReports.Any(r => r.UserId == me.UserId && r.Reason == OperationLogReason.EnterBattle && r.Remark == "from the lobby"))));
        }

        [Fact]
        public void AFreeRenameIsTakenBeforeAnyDiamonds()
        {
            var me = TestHost.EnterGameAsGuest();
            TestHost.Server.WithState(s => s.FindPlayer(me.UserId).FreeModifyTimesOfNickName = 1);
            TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = me.SyncId, PropertyName = nameof(Player.FreeModifyTimesOfNickName), Value = 1, Index = -1 });
            Assert.True(TestHost.Pump(() => me.FreeModifyTimesOfNickName == 1));
            var view = Show<UIModifyPlayerInfoView>(UIModifyPlayerInfoView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => view.m_labModifyCount.text == string.Format(Language.FreeModifyNameCount, 1)));
            var diamond = me.Diamond;
            var name = "Free" + me.UserId;
            view.m_edtNickname.text = name;
            view.OnClickModifyNickname();
            Confirm();
            Assert.True(TestHost.Pump(() => me.NickName == name && me.FreeModifyTimesOfNickName == 0));
            Assert.Equal(diamond, me.Diamond);
            Assert.True(TestHost.Pump(() => view.m_labModifyCount.text == string.Format(Language.ModifyNameCost, 50)));
            view.Close();
        }

        [Fact]
        public void ModifyingTheInfoChangesNicknameSignatureSexAndAge()
        {
            var me = TestHost.EnterGameAsGuest();
            var view = Show<UIModifyPlayerInfoView>(UIModifyPlayerInfoView.VIEW_NAME);
            var name = "New" + me.UserId;
            view.m_edtNickname.text = name;
            // No free rename left and too few diamonds: the rename is refused.
            TestHost.Server.WithState(s => s.FindPlayer(me.UserId).FreeModifyTimesOfNickName = 0);
            TestHost.Server.GrantCurrency(me.UserId, 0, -me.Diamond);
            Assert.True(TestHost.Pump(() => me.Diamond == 0));
            view.OnClickModifyNickname();
            Confirm();
            Assert.True(TestHost.Pump(() => HintUtility.LastHint == ErrorCode.ToString(Server.ServerErrorCode.NotEnoughDiamond)));
            TestHost.Server.GiveDiamonds(me.UserId, 50);
            Assert.True(TestHost.Pump(() => me.Diamond >= 50));
            var diamond = me.Diamond;
            view.OnClickModifyNickname();
            Confirm();
            Assert.True(TestHost.Pump(() => me.NickName == name));
            Assert.Equal(diamond - 50, me.Diamond);

            view.OnSexMaleChange(true);
            view.OnAgeChange(19);
            Assert.True(TestHost.Pump(() => me.Sex == Sex.Male && me.Age == 20));

            view.m_edtNickname.text = "the badword king";
            view.OnClickModifyNickname();
            Confirm();
            Assert.Equal(ErrorCode.ToString(ErrorCode.NickNameExists), HintUtility.LastHint);
            view.Close();

            var home = Show<UIPlayerSpaceView>(UIPlayerSpaceView.VIEW_NAME);
            home.QueryInfo(me.UserId);
            home.m_InfoHome.OnEndEditMemo("hello there");
            Assert.True(TestHost.Pump(() => me.Signature == "hello there"));
            home.m_InfoHome.OnEndEditMemo(new string('x', 31));
            Assert.Equal(Language.MemoTooLong, HintUtility.LastHint);
            home.Close();
        }
    }
}
