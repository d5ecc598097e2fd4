/*
 * Application root that brings the client up in two stages and tears it down in reverse. Start
 * configures MessagePack, then starts logging, server time, timers, networking and platform
 * services. DeferredStart then loads configuration and defines and starts the game managers, most
 * of which register handlers on the running NetClientServiceManager. Each stage has its own flag,
 * so repeated calls do nothing. Update pumps the MessageLooper while the first stage runs, and
 * Exit stops the second stage before the first.
 */
using System;
using Common;
using Models;
using Network;
using MessagePack;
using MessagePack.Resolvers;
using AppCore.Controllers;
using AppCore.Common;
using AppCore.Resolvers;
using AppCore.Utility;

namespace AppCore
{
    // APP入口
    public class App : Singleton<App>
    {
        #region 非序列化字段
        /// <summary>
        /// Set by Start and cleared by Exit; Update only does work while it is true.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// Lets Exit stop the game managers only when DeferredStart actually ran.
        /// </summary>
        private bool _deferredStarted = false;
        #endregion

        #region 公开事件
        /// <summary>
        /// Raised after each MessageLooper pass in Update.
        /// </summary>
        public Action<App> OnUpdate
        {
            get; set;
        }

        /// <summary>
        /// Raised only when Exit finds the deferred stage running, before any manager is stopped.
        /// </summary>
        public Action<App> OnBeforeExit
        {
            get; set;
        }

        /// <summary>
        /// Raised only when Exit finds the base stage running, after every service has stopped.
        /// </summary>
        public Action<App> OnAfterExit
        {
            get; set;
        }
        #endregion

        // 立即启动
        public void Start()
        {
            if(!_started)
            {
                _started = true;

                // The composite resolver consults these in array order, so generated formatters
                // take precedence over the custom ones, and StandardResolver serves only types the
                // first two do not handle.
                var resolvers = new IFormatterResolver[] { GeneratedResolver.Instance, global::Common.MessagePackExtensions.CustomResolver.Instance, StandardResolver.Instance };
                StaticCompositeResolver.Instance.Register(resolvers);
                // Anything serialized with the default options is LZ4 block compressed.
                MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard.WithResolver(StaticCompositeResolver.Instance).WithCompression(MessagePackCompression.Lz4Block);

                // WebSocket packages reuse the same resolvers without compression. This line must
                // follow the one above because it derives from the default options just assigned.
                WsNetPackage.SerializerOptions = MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.None);

                // The logger starts before every other service and, in Exit, stops after them.
                Singleton<Logger>.Instance.Start();
                Singleton<Logger>.Instance.AddWriter(LogTarget.Console, new ConsoleLogWriter());

                Singleton<InternalServerTimestamp>.Instance.Start();
                // ServerTimestamp.Instance is read by code such as ActivityDefineExtensions, so it
                // must be assigned before anything asks for server time.
                ServerTimestamp.Instance = Singleton<InternalServerTimestamp>.Instance;

                TimerFactory.Instance = new InternalTimerFactory();

                // Networking has to be running before DeferredStart, because the managers started
                // there register their response handlers on NetClientServiceManager.
                Singleton<NetMessageManager>.Instance.Start(new string[] { "Models" });
                Singleton<NetClientServiceManager>.Instance.Start();
                Singleton<LiveController>.Instance.Start();
                Singleton<PlatformManager>.Instance.Start(new string[] { "Assembly-CSharp" });
                // AgentManager subscribes to LiveController.OnRequestSuccess, so it starts after
                // LiveController.
                Singleton<AgentManager>.Instance.Start();
            }
        }
        /// <summary>
        /// Nothing here checks _started, so Start must be called first to provide the networking
        /// these managers register with.
        /// </summary>
        public void DeferredStart()
        {
            if(!_deferredStarted)
            {                
                _deferredStarted = true;

                // Configuration and defines load ahead of the managers, which look definitions up
                // through DefineManager.
                Singleton<ConfigManager>.Instance.Start(new ConfigLoader("Config"));
                Singleton<DefineManager>.Instance.Start();
                EntityComponentTypes.Start();
                Singleton<MapManager>.Instance.Start();
                Singleton<MapSelector>.Instance.Start();
                Singleton<ClientSyncManager>.Instance.Start();
                Singleton<NameLibrary>.Instance.Start();
                Singleton<PlayerManager>.Instance.Start();
                Singleton<FamilyLevelManager>.Instance.Start();
                Singleton<FamilyManager>.Instance.Start();
                Singleton<RoomSchemeManager>.Instance.Start();
                Singleton<RoomManager>.Instance.Start();
                Singleton<BlockManager>.Instance.Start();
                Singleton<FriendManager>.Instance.Start();
                Singleton<ChatManager>.Instance.Start();
                Singleton<IllegalWordManager>.Instance.Start();
                Singleton<AuthController>.Instance.Start();
                Singleton<PlayerController>.Instance.Start();
                Singleton<PayController>.Instance.Start();
                Singleton<FightManager>.Instance.Start();
                Singleton<FightMatchManager>.Instance.Start();
                Singleton<ShopManager>.Instance.Start();
                Singleton<FriendEvolutionManager>.Instance.Start();
                Singleton<ScoreManager>.Instance.Start();
                Singleton<DivisionManager>.Instance.Start();
                Singleton<FightReplayController>.Instance.Start();
                Singleton<ScoreRankManager>.Instance.Start();
                Singleton<DivisionRankManager>.Instance.Start();
                Singleton<PassRankManager>.Instance.Start();
                Singleton<StarRankManager>.Instance.Start();
                Singleton<MailManager>.Instance.Start();
                Singleton<ShareManager>.Instance.Start();
                Singleton<NetPinger>.Instance.Start();
                Singleton<PVEChapterManager>.Instance.Start();
                Singleton<SignedinManager>.Instance.Start();
                Singleton<MissionManager>.Instance.Start();
                Singleton<AchievementManager>.Instance.Start();
                Singleton<PropsManager>.Instance.Start();
                Singleton<PropsCardLevelManager>.Instance.Start();
                Singleton<PropsCardManager>.Instance.Start();
                Singleton<MessageBoard>.Instance.Start();
                Singleton<LineGridRangeManager>.Instance.Start();
                Singleton<LineGridRaceManager>.Instance.Start();
                Singleton<BoxManager>.Instance.Start();
                Singleton<PhotoManager>.Instance.Start();
                Singleton<ImageController>.Instance.Start();
                Singleton<ContestManager>.Instance.Start();
                Singleton<VipLevelManager>.Instance.Start();
                Singleton<VipManager>.Instance.Start();
                Singleton<HeadFrameManager>.Instance.Start();
                Singleton<HeadIconManager>.Instance.Start();
                Singleton<DisguiseManager>.Instance.Start();
                Singleton<DropManager>.Instance.Start();
                Singleton<PveLevelPassTargetManager>.Instance.Start();
                Singleton<ChapterBook>.Instance.Start();
                Singleton<StorylineManager>.Instance.Start();
                Singleton<PowerGivingManager>.Instance.Start();
                Singleton<IntimacyLevelManager>.Instance.Start();
            }
        }
        /// <summary>
        /// Each stage is stopped only if its flag shows it started, so calling Exit twice, or
        /// before Start, does nothing.
        /// </summary>
        public void Exit()
        {
            // The deferred stage is torn down first, in the reverse of its start order. That way
            // every manager unregisters its handlers while NetClientServiceManager is still
            // running.
            if(_deferredStarted)
            {
                // The flag is cleared before any callback runs, so a repeated Exit from inside
                // OnBeforeExit skips this block.
                _deferredStarted = false;

                OnBeforeExit?.Invoke(this);

                Singleton<IntimacyLevelManager>.Instance.Stop();
                Singleton<PowerGivingManager>.Instance.Stop();
                Singleton<StorylineManager>.Instance.Stop();
                Singleton<ChapterBook>.Instance.Stop();
                Singleton<PveLevelPassTargetManager>.Instance.Stop();
                Singleton<DropManager>.Instance.Stop();
                Singleton<DisguiseManager>.Instance.Stop();
                Singleton<HeadIconManager>.Instance.Stop();
                Singleton<HeadFrameManager>.Instance.Stop();
                Singleton<VipManager>.Instance.Stop();
                Singleton<VipLevelManager>.Instance.Stop();
                Singleton<ContestManager>.Instance.Stop();
                Singleton<ImageController>.Instance.Stop();
                Singleton<PhotoManager>.Instance.Stop();
                Singleton<BoxManager>.Instance.Stop();
                Singleton<LineGridRaceManager>.Instance.Stop();
                Singleton<LineGridRangeManager>.Instance.Stop();
                Singleton<MessageBoard>.Instance.Stop();
                Singleton<PropsCardManager>.Instance.Stop();
                Singleton<PropsCardLevelManager>.Instance.Stop();
                Singleton<PropsManager>.Instance.Stop();
                Singleton<AchievementManager>.Instance.Stop();
                Singleton<MissionManager>.Instance.Stop();
                Singleton<SignedinManager>.Instance.Stop();
                Singleton<PVEChapterManager>.Instance.Stop();
                Singleton<NetPinger>.Instance.Stop();
                Singleton<ShareManager>.Instance.Stop();
                Singleton<MailManager>.Instance.Stop();
                Singleton<StarRankManager>.Instance.Stop();
                Singleton<PassRankManager>.Instance.Stop();
                Singleton<DivisionRankManager>.Instance.Stop();
                Singleton<ScoreRankManager>.Instance.Stop();
                Singleton<FightReplayController>.Instance.Stop();
                Singleton<DivisionManager>.Instance.Stop();
                Singleton<ScoreManager>.Instance.Stop();
                Singleton<FriendEvolutionManager>.Instance.Stop();
                Singleton<ShopManager>.Instance.Stop();
                Singleton<FightMatchManager>.Instance.Stop();
                Singleton<FightManager>.Instance.Stop();                
                Singleton<PayController>.Instance.Stop();
                Singleton<PlayerController>.Instance.Stop();
                Singleton<AuthController>.Instance.Stop();
                Singleton<IllegalWordManager>.Instance.Stop();
                Singleton<ChatManager>.Instance.Stop();
                Singleton<FriendManager>.Instance.Stop();                
                Singleton<BlockManager>.Instance.Stop();
                Singleton<RoomManager>.Instance.Stop();
                Singleton<RoomSchemeManager>.Instance.Stop();
                Singleton<FamilyManager>.Instance.Stop();
                Singleton<FamilyLevelManager>.Instance.Stop();
                Singleton<PlayerManager>.Instance.Stop();
                Singleton<NameLibrary>.Instance.Stop();
                Singleton<ClientSyncManager>.Instance.Stop();
                Singleton<MapSelector>.Instance.Stop();
                Singleton<MapManager>.Instance.Stop();
                EntityComponentTypes.Stop();
                Singleton<DefineManager>.Instance.Stop();
                Singleton<ConfigManager>.Instance.Stop();
            }
            // Base services stop in the reverse of their start order, with the Logger last.
            if(_started)
            {
                _started = false;

                Singleton<AgentManager>.Instance.Stop();
                Singleton<PlatformManager>.Instance.Stop();
                Singleton<LiveController>.Instance.Stop();
                Singleton<NetClientServiceManager>.Instance.Stop();
                Singleton<NetMessageManager>.Instance.Stop();

                Singleton<InternalServerTimestamp>.Instance.Stop();

                Singleton<Logger>.Instance.Stop();

                OnAfterExit?.Invoke(this);
            }
        }

        // 执行
        public void Update()
        {
            // Before Start and after Exit this does nothing. Subscribers to OnUpdate run after
            // this pass of queued MessageLooper callbacks.
            if(_started)
            {
                Singleton<MessageLooper>.Instance.RunOnce();
                OnUpdate?.Invoke(this);
            }
        }
    }
}
