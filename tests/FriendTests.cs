using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class FriendTests
    {
        private readonly Player _me = TestHost.EnterGameAsGuest();

        private static T Field<T>(object view, string name) where T : class
        {
            return view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view) as T;
        }

        private static List<T> Rows<T>(ScrollRect list) where T : Component
        {
            return Enumerable.Range(0, list.content.childCount).Select(i => list.content.GetChild(i).GetComponent<T>()).ToList();
        }

        private static Friend FriendOf(int userId) => Singleton<FriendManager>.Instance.Friends.TryGetValue(userId, out var friend) ? friend : null;

        private static UIFriendView ShowFriendView()
        {
            UIViewManager.HidView(UIFriendView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIFriendView.VIEW_NAME)));
            return (UIFriendView)UIViewManager.ShowView(UIFriendView.VIEW_NAME);
        }

        /// <summary>
        /// Friends through the other side's request, accepted from its row in the requests tab.
        /// </summary>
        private static UIFriendView BecomeFriends(OtherPlayer other)
        {
            other.Send(new AddFriendReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId)?.State == FriendState.ExpectAdd));
            var view = ShowFriendView();
            Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == other.UserId).OnClickAccept();
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId).State == FriendState.Normal));
            other.Got<NotifyAddFriendAcceptedByMsg>(m => m.FriendId == _meId);
            view.OnClickRefreshFriendList(true);
            return view;
        }

        private static int _meId => Singleton<PlayerManager>.Instance.MyPlayer.UserId;

        [Fact]
        public void SearchAddAndTheOtherSidesAnswersReachTheFriendView()
        {
            using var other = new OtherPlayer();
            var view = ShowFriendView();
            var condition = Field<InputField>(view, "_searchCondition");
            view.OnClickSearch();
            Assert.Equal(Language.InputFormatError, HintUtility.LastHint);

            condition.text = other.NickName;
            view.OnClickSearch();
            Assert.True(TestHost.Pump(() => Rows<UIFriendSearchResultItem>(Field<ScrollRect>(view, "_results")).Any(r => r.PlayerInfo.UserId == other.UserId)));
            Rows<UIFriendSearchResultItem>(Field<ScrollRect>(view, "_results")).Single().OnClickAdd();
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId)?.State == FriendState.RequestAdd));
            Assert.Equal(FriendState.ExpectAdd, other.Got<NotifyFriendAddedByMsg>().Friend.State);

            other.Send(new AcceptAddFriendReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId).State == FriendState.Normal));
            Assert.Contains(Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")), r => r.Friend.FriendId == other.UserId);

            other.Send(new RemoveFriendReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId) == null));
            Assert.DoesNotContain(Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")), r => r.Friend.FriendId == other.UserId);
        }

        [Fact]
        public void AReceivedRequestLightsTheBadgeAndIsRejectedFromItsRow()
        {
            using var other = new OtherPlayer();
            var watcher = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<RecvAddFriendReqCountWatcher>(true);
            var badge = Field<Image>(watcher, "friendBtnHint").gameObject;
            Assert.True(TestHost.Pump(() => !badge.activeSelf));
            other.Send(new AddFriendReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => badge.activeSelf));

            var view = ShowFriendView();
            Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == other.UserId).OnClickReject();
            Assert.True(other.Got<NotifyAddFriendRejectedByMsg>().FriendId == _meId);
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId) == null && !badge.activeSelf));
        }

        [Fact]
        public void RecommendedPlayersAreAddedInOneBatch()
        {
            using var other = new OtherPlayer();
            var view = ShowFriendView();
            view.OnClickChangeBatch();
            Assert.True(TestHost.Pump(() => Singleton<AppCore.Controllers.PlayerController>.Instance.RecommendPlayerInfos.Any(p => p.UserId == other.UserId)));
            view.OnClickBatchAdd();
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId)?.State == FriendState.RequestAdd));
            other.Got<NotifyFriendAddedByMsg>(m => m.Friend.FriendId == _meId);
        }

        [Fact]
        public void StaminaIsGivenOnceAndCollectedFromTheFriendsRow()
        {
            using var other = new OtherPlayer();
            var view = BecomeFriends(other);
            var codes = new List<int>();
            Action<PowerGivingManager, int, int, int> answered = (m, error, id, power) => codes.Add(error);
            Singleton<PowerGivingManager>.Instance.OnGivePowerToFriend += answered;
            Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == other.UserId).OnClickGivePower();
            Assert.True(TestHost.Pump(() => codes.Count == 1 && _me.FriendPowerRecords.TryGetValue(other.UserId, out var r) && r.GivenPower == 1));
            other.Got<ClientSyncIntKeyDictionaryAddMsg>(m => m.Key == _meId);

            Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == other.UserId).OnClickGivePower();
            Assert.True(TestHost.Pump(() => codes.Count == 2));
            Singleton<PowerGivingManager>.Instance.OnGivePowerToFriend -= answered;
            Assert.Equal(0, codes[0]);
            Assert.NotEqual(0, codes[1]);

            other.Send(new GivePowerToFriendReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => _me.FriendPowerRecords[other.UserId].AcceptablePower == 1));
            var power = _me.Power;
            Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == other.UserId).OnClickAcceptPower();
            Assert.True(TestHost.Pump(() => _me.Power == power + 1 && _me.FriendPowerRecords[other.UserId].AcceptablePower == 0));
        }

        [Fact]
        public void ABlockedPlayerIsListedUnblockedFromItsRowAndCannotAskToBeFriendsNorInvite()
        {
            using var other = new OtherPlayer();
            var view = ShowFriendView();
            Singleton<BlockManager>.Instance.AddBlock(other.UserId);
            Assert.True(TestHost.Pump(() => Singleton<BlockManager>.Instance.Blocks.ContainsKey(other.UserId)));
            other.Send(new AddFriendReqMsg { FriendId = _meId });
            Assert.NotEqual(0, other.Got<AddFriendRspMsg>().ErrorCode);
            var invites = new List<RoomInviteInfo>();
            Action<RoomManager, RoomInviteInfo> invited = (m, info) => invites.Add(info);
            RoomManager.Instance.OnNotifyInvitedBy += invited;
            other.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
            other.Send(new InviteRoomReqMsg { InvitedUserId = _meId, Union = -1, Index = -1 });
            Assert.Equal(0, other.Got<InviteRoomRspMsg>().ErrorCode);

            view.OnClickRefreshBlackList(true);
            var row = Rows<UIBlockItem>(Field<ScrollRect>(view, "_listBlockView")).Single(r => r.Block.BlockId == other.UserId);
            Assert.Equal(other.NickName, row.Block.Info.NickName);
            row.OnClickRemove();
            Assert.True(TestHost.Pump(() => !Singleton<BlockManager>.Instance.Blocks.ContainsKey(other.UserId)));
            RoomManager.Instance.OnNotifyInvitedBy -= invited;
            Assert.Empty(invites);
        }

        private static UIFriendItem Row(UIFriendView view, int friendId)
        {
            return Rows<UIFriendItem>(Field<ScrollRect>(view, "_listView")).Single(r => r.Friend.FriendId == friendId);
        }

        [Fact]
        public void AFriendIsFollowedIntoHisRoomFromHisRow()
        {
            using var other = new OtherPlayer();
            var view = BecomeFriends(other);
            var codes = new List<int>();
            Action<FriendManager, int, Friend> tracked = (m, code, f) => codes.Add(code);
            FriendManager.Instance.OnTrackFriend += tracked;
            Row(view, other.UserId).OnClickTrack();
            Assert.True(TestHost.Pump(() => codes.Count == 1));
            Assert.Equal(Server.SocialErrorCode.FriendNotInRoom, codes[0]);

            other.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
            var roomId = other.Got<AddRoomRspMsg>().Room.Id;
            Row(view, other.UserId).OnClickTrack();
            Assert.True(TestHost.Pump(() => codes.Count == 2 && RoomManager.Instance.Room?.Id == roomId));
            FriendManager.Instance.OnTrackFriend -= tracked;
            Assert.Equal(0, codes[1]);
            Assert.Equal(0, RoomManager.Instance.LeaveRoom());
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room == null));
        }

        [Fact]
        public void RelationsAreMadeAcceptedRemovedAndRejectedWithTheirNotices()
        {
            using var other = new OtherPlayer();
            BecomeFriends(other);
            var friend = FriendOf(other.UserId);
            var codes = new List<int>();
            Action<FriendManager, int, Friend> made = (m, code, f) => codes.Add(code);
            FriendManager.Instance.OnMakeFriendRelation += made;
            Assert.Equal(0, FriendManager.Instance.MakeFriendRelation(other.UserId, FriendRelation.Friend));
            Assert.True(TestHost.Pump(() => codes.Count == 1));
            FriendManager.Instance.OnMakeFriendRelation -= made;
            Assert.Equal(Server.SocialErrorCode.RelationRefused, codes[0]);

            FriendManager.Instance.MakeFriendRelation(other.UserId, FriendRelation.Lover);
            Assert.True(TestHost.Pump(() => friend.RelationState == FriendRelationState.RequestMake));
            Assert.Equal(FriendRelationState.ExpectMake, other.Got<NotifyMakeFriendRelationByMsg>().RelationState);
            other.Send(new AcceptFriendRelationReqMsg { FriendId = _meId });
            Assert.True(TestHost.Pump(() => friend.RelationState == FriendRelationState.Normal));
            Assert.Equal(FriendRelation.Lover, friend.Relation);
            FriendManager.Instance.RemoveFriendRelation(other.UserId);
            Assert.True(TestHost.Pump(() => friend.RelationState == FriendRelationState.Undefined));
            other.Got<NotifyRemovedFriendRelationByMsg>();

            other.Send(new MakeFriendRelationReqMsg { FriendId = _meId, Relation = FriendRelation.Brother });
            Assert.True(TestHost.Pump(() => friend.RelationState == FriendRelationState.ExpectMake && friend.Relation == FriendRelation.Brother));
            FriendManager.Instance.RejectFriendRelation(other.UserId);
            Assert.True(TestHost.Pump(() => friend.RelationState == FriendRelationState.Undefined));
            other.Got<NotifyRejectedFriendRelationByMsg>();
        }

        [Fact]
        public void IntimacyAndOnlineStateReachTheFriendLiveAndTheLevelShowsInTheIntimacyView()
        {
            using var other = new OtherPlayer();
            var view = BecomeFriends(other);
            TestHost.Server.AddFriendIntimacy(_meId, other.UserId, 150);
            Assert.True(TestHost.Pump(() => FriendOf(other.UserId).Intimacy == 150));
            Assert.Equal(150, other.Got<NotifyFriendIntimacyChangedMsg>().Intimacy);

            other.Send(new EnterGameReqMsg());
            Assert.True(TestHost.Pump(() => HintUtility.LastHint == string.Format(Language.FriendOnLineHint, other.NickName) && FriendOf(other.UserId).Info.IsOnline));

            var intimacy = (UIIntimacyView)UIViewManager.ShowView(UIIntimacyView.VIEW_NAME);
            Field<UIIntimacyButton>(Row(view, other.UserId), "m_IntimacyButton").OnClick();
            var levels = Singleton<IntimacyLevelManager>.Instance.Table;
            Assert.Equal((levels[1].Title, "150", 0.5f, true), (intimacy.m_labTitle.text, intimacy.m_labCount.text, intimacy.m_Slider.value, intimacy.m_btnLevelItems[1].isOn));
            intimacy.OnClickLevelChange2(true);
            Assert.Equal(levels[2].Help, intimacy.m_labDescript.text);
            intimacy.Close();

            other.Dispose();
            Assert.True(TestHost.Pump(() => !FriendOf(other.UserId).Info.IsOnline && !Field<GameObject>(Row(view, other.UserId), "m_OnlineMark").activeSelf));
        }
    }
}
