/*
 * Checks the client core against the test host and its in-process server: MessagePack round trips
 * of players and friend lists, server sync notices applied to the entered player, anti-addiction
 * warnings driven by a clock the test sets, map selection, and checks answered locally. Each test
 * first boots or enters the game through TestHost. Asynchronous results are awaited with
 * TestHost.Pump, whose boolean result tells whether its condition became true. The anti-addiction
 * test swaps the shared ServerTimestamp.Instance and the server's client config, and puts both
 * back in a finally block so later tests in the collection see the usual state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AppCore;
using AppCore.Controllers;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Classes in this xUnit collection run one after another rather than in parallel, because they
    /// share TestHost, its server and the Singleton instances.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class AppCoreTests
    {
        /// <summary>
        /// A server clock the test sets.
        /// </summary>
        private class FixedClock : IServerTimestamp
        {
            public DateTime Time;
            /// <summary>
            /// Time is read as UTC (zero offset) whatever its Kind, so a Time one second past the
            /// Unix epoch gives Now 1.
            /// </summary>
            public long Now => new DateTimeOffset(Time, TimeSpan.Zero).ToUnixTimeSeconds();
            /// <summary>
            /// Built from whole seconds, so any sub-second part of Time is lost: Now 1 gives 1000.
            /// </summary>
            public long NowInMilliseconds => Now * 1000;
            public DateTime NowDateTime => Time;
            /// <summary>
            /// Does not depend on Time; it only converts a Unix timestamp in seconds to a UTC
            /// DateTime.
            /// </summary>
            public DateTime ConvertToDateTime(long unixTimestamp) => DateTimeOffset.FromUnixTimeSeconds(unixTimestamp).UtcDateTime;
        }

        [Fact]
        public void StartedResolversCarryPlayersFriendsAndNestedModels()
        {
            TestHost.Boot();
            // A 300-character signature and a mail under key 1 check that long strings and nested
            // dictionaries survive a round trip.
            var player = new Player { UserId = 7, NickName = "Ann", Signature = new string('x', 300) };
            player.Mails.Add(1, new Mail { SyncId = 11, MailId = 1, Title = "Welcome" });
            var copy = MessagePackSerializer.Deserialize<Player>(MessagePackSerializer.Serialize(player));
            Assert.Equal(("Ann", 300, "Welcome"), (copy.NickName, copy.Signature.Length, copy.Mails[1].Title));

            // A friend list with a nested PlayerInfo checks the message resolvers as well as the
            // model ones.
            var friends = new NotifyInitFriendsMsg { Friends = new List<Friend> { new Friend { FriendId = 3, Info = new PlayerInfo { NickName = "Bob" } } } };
            var friendsCopy = MessagePackSerializer.Deserialize<NotifyInitFriendsMsg>(MessagePackSerializer.Serialize(friends));
            Assert.Equal("Bob", friendsCopy.Friends.Single().Info.NickName);
        }

        [Fact]
        public void SyncNoticesChangeTheEnteredPlayer()
        {
            var player = TestHost.EnterGameAsGuest();
            var changed = new List<string>();
            PropertyChangedEventHandler onChanged = (sender, e) => changed.Add(e.PropertyName);
            player.PropertyChanged += onChanged;

            // A property update addressed by the player's SyncId and the property name.
            TestHost.Server.NotifyAll(new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Coin), Index = -1, Value = 250 });
            var mail = new Mail { SyncId = 90502, UserId = player.UserId, MailId = 5, Title = "Gift" };
            // The added mail carries its own SyncId 90502. The next notice addresses that SyncId,
            // so it can only reach the mail once the add has registered it.
            TestHost.Server.NotifyAll(new ClientSyncIntKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Mails), Key = 5, ObjectBytes = ClientSyncObjectSerializer.Serialize(mail) });
            TestHost.Server.NotifyAll(new ClientSyncUpdateMsg { SyncId = 90502, PropertyName = nameof(Mail.Title), Index = -1, Value = "Opened" });

            // The last notice's effect is awaited, and the assertions after it rely on the earlier
            // notices having been applied by then.
            Assert.True(TestHost.Pump(() => player.Mails.TryGetValue(5, out var m) && m.Title == "Opened"));
            Assert.Equal(250, player.Coin);
            Assert.Contains(nameof(Player.Coin), changed);
            player.PropertyChanged -= onChanged;
        }

        [Fact]
        public void AntiAddictionWarnsAheadThenInCurfewAndAtExpiry()
        {
            TestHost.Boot();
            // The remaining time given below is counted against this clock, which the test moves
            // by hand.
            var clock = new FixedClock { Time = new DateTime(2026, 12, 14, 10, 0, 0) };
            var realClock = ServerTimestamp.Instance;
            var auth = Singleton<AuthController>.Instance;
            var warnings = new List<AntiAddictionWarningReason>();
            Action<AuthController, AntiAddictionWarningReason> onWarning = (sender, reason) => warnings.Add(reason);
            auth.OnAntiAddictionWarning += onWarning;
            // The client only learns that anti-addiction is on after the live config is requested
            // again and the pump sees the flag.
            TestHost.Server.ClientConfig.EnabledAntiAddiction = true;
            try
            {
                // Swapped in before the request and login, so every check the controller makes
                // reads the fixed clock.
                ServerTimestamp.Instance = clock;
                Singleton<LiveController>.Instance.Request();
                Assert.True(TestHost.Pump(() => Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction));
                TestHost.ConnectToGame();
                TestHost.Server.NotifyAll(new AuthenticateRealNameRspMsg { IsRealName = true, Age = 15, AntiAddictionRemainingTime = 400 });
                Assert.True(TestHost.Pump(() => auth.Age == 15));

                // With the clock unchanged, no warning may appear during a pump bounded by 1500.
                Assert.False(TestHost.Pump(() => warnings.Count > 0, 1500));
                // Moving 150 seconds ahead leaves 250 of the 400 remaining and brings the first
                // warning, AheadTime.
                clock.Time = clock.Time.AddSeconds(150);
                Assert.True(TestHost.Pump(() => warnings.Count == 1));
                // A late-evening hour on the same day adds two warnings, first
                // InUnderageCannotLoginTimeRanges and then Expired, in the order asserted below.
                clock.Time = new DateTime(2026, 12, 14, 22, 30, 0);
                Assert.True(TestHost.Pump(() => warnings.Count == 3));
                Assert.Equal(new[] { AntiAddictionWarningReason.AheadTime, AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges, AntiAddictionWarningReason.Expired }, warnings);
            }
            finally
            {
                // The handler, the real clock and the disabled config are all restored. The config
                // is then re-requested so later tests start without anti-addiction; the result of
                // that last pump is not asserted.
                auth.OnAntiAddictionWarning -= onWarning;
                ServerTimestamp.Instance = realClock;
                TestHost.Server.ClientConfig.EnabledAntiAddiction = false;
                Singleton<LiveController>.Instance.Request();
                TestHost.Pump(() => !Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction);
            }
        }

        [Fact]
        public void MapSelectorPicksByModeSchemeAndProps()
        {
            TestHost.Boot();
            var selector = Singleton<MapSelector>.Instance;
            // Fun mode with the Match scheme has a map only when props are wanted; asking for no
            // props returns null.
            Assert.Equal("Fun1", selector.Select(GameMode.Fun, "Match", PropsModeOption.Have).Name);
            Assert.Null(selector.Select(GameMode.Fun, "Match", PropsModeOption.NotHave));
            Assert.Equal("Competition1", selector.Select(GameMode.Competition, "Match", PropsModeOption.NotHave).Name);
            // With Rand props in Room mode, either the props or the no-props 1V1 map may come
            // back.
            Assert.Contains(selector.Select(GameMode.Room, "1V1", PropsModeOption.Rand).Name, new[] { "Room1V1", "Room1V1NoProps" });
            Assert.Null(selector.Select(GameMode.Room, "Match", PropsModeOption.Rand));
        }

        [Fact]
        public void LocalChecksAnswerBeforeAnythingIsSent()
        {
            var player = TestHost.EnterGameAsGuest();
            TestHost.Server.NotifyAll(new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Coin), Index = -1, Value = 99 });
            TestHost.Server.NotifyAll(new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Diamond), Index = -1, Value = 20 });
            Assert.True(TestHost.Pump(() => player.Coin == 99 && player.Diamond == 20));

            // An amount equal to the balance (20 diamonds) counts as enough, while 100 coins
            // against 99 does not.
            Assert.Equal(ErrorCode.Success, PlayerCurrencyHelper.CheckCurrencyEnough(player, CurrencyType.Diamond, 20));
            Assert.NotEqual(ErrorCode.Success, PlayerCurrencyHelper.CheckCurrencyEnough(player, CurrencyType.Coin, 100));
            Assert.Equal(99, PlayerCurrencyHelper.GetCurrency(player, CurrencyType.Coin));
            // DrawCheck refuses the Chase package and allows the Smart one for this player.
            Assert.NotEqual(ErrorCode.Success, Singleton<PropsCardManager>.Instance.DrawCheck(PropsPackageType.Chase));
            Assert.Equal(ErrorCode.Success, Singleton<PropsCardManager>.Instance.DrawCheck(PropsPackageType.Smart));

            Assert.True(Singleton<LiveController>.Instance.ClientConfig.EnabledCheckingIllegalWord);
            // With illegal-word checking on, a name that contains the illegal word gets code 18
            // from CreateFamily.
            Assert.Equal(18, Singleton<FamilyManager>.Instance.CreateFamily("the badword clan"));
        }
    }
}
