// Stand-in for the game's servers: the progress and reward handlers (mail, missions, sign-in, items, buffs, achievements, chapter covers), answering from the player's state and syncing what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        private long _nextItemId = 1;

        private void RegisterProgressHandlers()
        {
            On<ReadMailReqMsg>((session, req) => session.Send(new ReadMailRspMsg { ErrorCode = WithMail(session, req.MailId, ReadMail) }));
            On<TakeMailAttachmentsReqMsg>((session, req) => session.Send(new TakeMailAttachmentsRspMsg { ErrorCode = WithMail(session, req.MailId, TakeMailAttachments) }));
            On<RemoveMailReqMsg>((session, req) => session.Send(new RemoveMailRspMsg { ErrorCode = WithMail(session, req.MailId, RemoveMail) }));
            On<BatchRemoveMailsReqMsg>(HandleBatchRemoveMails);
            On<TakeMissionAwardReqMsg>((session, req) => session.Send(new TakeMissionAwardRspMsg { DefineName = req.DefineName, ErrorCode = TakeMissionAward(session, req.DefineName) }));
            On<BatchTakeMissionAwardReqMsg>(HandleBatchTakeMissionAward);
            On<TakeDailyMissionPointAwardReqMsg>((session, req) => session.Send(new TakeDailyMissionPointAwardRspMsg { Index = req.Index, ErrorCode = TakePointAward(session, req.Index, false) }));
            On<TakeWeeklyMissionPointAwardReqMsg>((session, req) => session.Send(new TakeWeeklyMissionPointAwardRspMsg { Index = req.Index, ErrorCode = TakePointAward(session, req.Index, true) }));
            On<ReportAddMissionProgressReqMsg>(HandleReportAddMissionProgress);
            On<TakeSignedinAwardReqMsg>((session, req) => session.Send(new TakeSignedinAwardRspMsg { Day = req.Day, ErrorCode = TakeSignedinAward(session, req.Day) }));
            On<TakeAccSignedinAwardReqMsg>((session, req) => session.Send(new TakeAccSignedinAwardRspMsg { Index = req.Index, ErrorCode = TakeAccSignedinAward(session, req.Index) }));
            On<UsePropsReqMsg>(HandleUseProps);
            On<UpLevelPropsCardReqMsg>((session, req) => session.Send(new UpLevelPropsCardRspMsg { DefineName = req.DefineName, ErrorCode = UpLevelPropsCard(session, req.DefineName) }));
            On<DrawPropsCardReqMsg>(HandleDrawPropsCard);
            On<WearPropsCardReqMsg>((session, req) => session.Send(new WearPropsCardRspMsg { ErrorCode = WearPropsCard(session, req.DefineName, req.SuitIndex, req.SlotIndex) }));
            On<UnwearPropsCardReqMsg>((session, req) => session.Send(new UnwearPropsCardRspMsg { ErrorCode = WearPropsCard(session, req.DefineName, req.SuitIndex, -1) }));
            On<SetCurrentPropsCardSuitIndexReqMsg>(HandleSetCurrentPropsCardSuitIndex);
            On<UnlockBoxReqMsg>(HandleUnlockBox);
            On<OpenBoxReqMsg>(HandleOpenBox);
            On<TakeAchievementAwardReqMsg>((session, req) => session.Send(new TakeAchievementAwardRspMsg { DefineName = req.DefineName, ErrorCode = TakeAchievementAward(session, req.DefineName) }));
            On<GetAchievementRecordsReqMsg>((session, req) =>
            {
                var other = _state.FindPlayer(req.UserId);
                session.Send(new GetAchievementRecordsRspMsg
                {
                    ErrorCode = other == null ? ServerErrorCode.InvalidArgument : 0,
                    AchievementRecords = other?.AchievementRecords.ToDictionary(r => r.Key, r => r.Value) ?? new Dictionary<string, AchievementRecord>(),
                });
            });
            On<TakeChapterCoverAwardReqMsg>((session, req) => session.Send(new TakeChapterCoverAwardRspMsg { DefineName = req.DefineName, ErrorCode = TakeChapterCoverAward(session, req.DefineName) }));
            On<TakeVipDailyAwardReqMsg>((session, req) => session.Send(new TakeVipDailyAwardRspMsg { ErrorCode = TakeVipAward(session, false) }));
            On<TakeVipWeeklyAwardReqMsg>((session, req) => session.Send(new TakeVipWeeklyAwardRspMsg { ErrorCode = TakeVipAward(session, true) }));
        }

        /// <summary>
        /// Test hook, as a server event would (a fight won drops a box): gives the player a locked box of BoxDefines.
        /// </summary>
        public long AddBox(int userId, string defineName)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                var box = new Box { SyncId = _state.NewSyncId(), UserId = userId, Id = _nextItemId++, DefineName = defineName, State = BoxState.Locked };
                player.Boxes.Add(box.Id, box);
                SendTo(userId, new ClientSyncLongKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Boxes), Key = box.Id, ObjectBytes = MessagePackSerializer.Serialize(box) });
                return box.Id;
            }
        }

        /// <summary>
        /// A new player's cards: one locked card (level 0, no fragments) of each PropsCardDefines entry, three
        /// empty suits, the first one current, and the chase package's free draws (Misc.MaxChaseFreeDrawTimes).
        /// </summary>
        private void AddStartingCards(Player player)
        {
            player.ChaseFreeDrawTimes = Config.MiscInt("MaxChaseFreeDrawTimes", 0);
            foreach (var card in (Config.Get("PropsCardDefines.json") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                player.PropsCards.Add(card.Name, new PropsCard { SyncId = _state.NewSyncId(), UserId = player.UserId, DefineName = card.Name });
            for (var i = 0; i < 3; i++)
                player.PropsCardSuits.Add(i, new PropsCardSuit { SyncId = _state.NewSyncId(), UserId = player.UserId, Index = i });
        }

        /// <summary>
        /// A new player's achievements and chapter covers: an unfinished record of each AchievementDefines and
        /// ChapterCoverDefines entry, a cover's MaxProgress being the count of its ChapterElementDefines.
        /// </summary>
        private void AddStartingProgress(Player player)
        {
            foreach (var achievement in (Config.Get("AchievementDefines.json") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                player.AchievementRecords.Add(achievement.Name, new AchievementRecord { SyncId = _state.NewSyncId(), UserId = player.UserId, DefineName = achievement.Name });
            var elements = (Config.Get("ChapterElementDefines.json") as JObject)?.Properties().ToList() ?? new List<JProperty>();
            foreach (var cover in (Config.Get("ChapterCoverDefines.json") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                player.ChapterCovers.Add(cover.Name, new ChapterCover { SyncId = _state.NewSyncId(), UserId = player.UserId, DefineName = cover.Name, MaxProgress = elements.Count(e => (string)e.Value["Cover"] == cover.Name) });
        }

        /// <summary>
        /// Test hook, as a drop would (a level passed): the player gets a piece of a chapter cover, which counts one
        /// on the cover; the cover is finished once all its pieces are there.
        /// </summary>
        public void AddChapterElement(int userId, string defineName)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                if (player.ChapterElements.ContainsKey(defineName))
                    return;
                var element = new ChapterElement { SyncId = _state.NewSyncId(), UserId = userId, DefineName = defineName };
                player.ChapterElements.Add(defineName, element);
                SendTo(userId, new ClientSyncStrKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.ChapterElements), Key = defineName, ObjectBytes = MessagePackSerializer.Serialize(element) });
                var cover = player.ChapterCovers[(string)DefineOf("ChapterElementDefines.json", defineName)["Cover"]];
                cover.Progress++;
                SendTo(userId, new ClientSyncUpdateMsg { SyncId = cover.SyncId, PropertyName = nameof(ChapterCover.Progress), Value = cover.Progress, Index = -1 });
                if (cover.Progress >= cover.MaxProgress && cover.State == ChapterCoverState.Unfinished)
                {
                    cover.State = ChapterCoverState.Finished;
                    SendTo(userId, new ClientSyncUpdateMsg { SyncId = cover.SyncId, PropertyName = nameof(ChapterCover.State), Value = (int)cover.State, Index = -1 });
                }
            }
        }

        /// <summary>
        /// Test hook, as a server event would (a level passed, a fight won): the achievement reaches its MaxProgress
        /// and is finished.
        /// </summary>
        public void FinishAchievement(int userId, string defineName)
        {
            lock (_lock)
            {
                var record = _state.FindPlayer(userId).AchievementRecords[defineName];
                record.Progress = (int)DefineOf("AchievementDefines.json", defineName)["MaxProgress"];
                record.State = AchievementState.Finished;
                record.FinishedTimestamp = UnixTimestamp.Now;
                foreach (var (name, value) in new (string, object)[] { (nameof(AchievementRecord.Progress), record.Progress), (nameof(AchievementRecord.State), (int)record.State), (nameof(AchievementRecord.FinishedTimestamp), record.FinishedTimestamp) })
                    SendTo(userId, new ClientSyncUpdateMsg { SyncId = record.SyncId, PropertyName = name, Value = value, Index = -1 });
            }
        }

        /// <summary>
        /// Test hook, the server's day (or week) reset: the missions of that ResetMode start again from their define's
        /// state, the day's (week's) mission points and point awards too, and the player is told.
        /// </summary>
        public void ResetMissions(int userId, MissionResetMode mode)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                void Sync(IClientSyncObject target, string name, object value) => SendTo(userId, new ClientSyncUpdateMsg { SyncId = target.SyncId, PropertyName = name, Value = value, Index = -1 });
                foreach (var record in player.MissionRecords.Values)
                {
                    var define = DefineOf("MissionDefines.json", record.DefineName);
                    if ((string)define["ResetMode"] != mode.ToString())
                        continue;
                    (record.Progress, record.FinishTimes, record.State) = (0, 0, Enum.Parse<MissionState>((string)define["State"]));
                    Sync(record, nameof(MissionRecord.Progress), 0);
                    Sync(record, nameof(MissionRecord.FinishTimes), 0);
                    Sync(record, nameof(MissionRecord.State), (int)record.State);
                }
                if (mode == MissionResetMode.Daily)
                {
                    (player.DailyMissionPoint, player.DailyMissionPointAwardStates) = (0, 0);
                    Sync(player, nameof(Player.DailyMissionPoint), 0);
                    Sync(player, nameof(Player.DailyMissionPointAwardStates), player.DailyMissionPointAwardStates);
                }
                else if (mode == MissionResetMode.Weekly)
                {
                    (player.WeeklyMissionPoint, player.WeeklyMissionPointAwardStates) = (0, 0);
                    Sync(player, nameof(Player.WeeklyMissionPoint), 0);
                    Sync(player, nameof(Player.WeeklyMissionPointAwardStates), player.WeeklyMissionPointAwardStates);
                }
                SendTo(userId, new NotifyMissionsResetMsg());
            }
        }

        /// <summary>
        /// Test hook, as a server event would (an item's effect): the player gets a buff of BuffDefines for its Duration
        /// seconds; a buff held already gets its time again, or more on top while IsDurationOverlapped.
        /// </summary>
        public void AddBuff(int userId, string defineName)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                var define = DefineOf("BuffDefines.json", defineName);
                var now = UnixTimestamp.Now;
                if (player.Buffs.TryGetValue(defineName, out var buff))
                {
                    buff.ExpiredTimestamp = ((bool)define["IsDurationOverlapped"] ? Math.Max(now, buff.ExpiredTimestamp) : now) + (int)define["Duration"];
                    SendTo(userId, new ClientSyncUpdateMsg { SyncId = buff.SyncId, PropertyName = nameof(Buff.ExpiredTimestamp), Value = buff.ExpiredTimestamp, Index = -1 });
                    return;
                }
                buff = new Buff { SyncId = _state.NewSyncId(), UserId = userId, DefineName = defineName, ExpiredTimestamp = now + (int)define["Duration"] };
                player.Buffs.Add(defineName, buff);
                SendTo(userId, new ClientSyncStrKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Buffs), Key = defineName, ObjectBytes = MessagePackSerializer.Serialize(buff) });
            }
        }

        /// <summary>
        /// Test hook, as a server event would: a mail (with awards as AwardDefines names joined by ',', or none) arrives
        /// for the player, valid for 7 days. Returns its id.
        /// </summary>
        public int AddMail(int userId, string title, string content, string award = "")
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                var now = UnixTimestamp.Now;
                var mail = new Mail
                {
                    SyncId = _state.NewSyncId(),
                    UserId = userId,
                    MailId = ++player.LastMailId,
                    Title = title,
                    Content = content,
                    Award = award ?? string.Empty,
                    ReceiveTimestamp = now,
                    ExpiredTimestamp = now + 7 * 24 * 3600,
                };
                player.Mails.Add(mail.MailId, mail);
                SendTo(userId, new ClientSyncIntKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Mails), Key = mail.MailId, ObjectBytes = MessagePackSerializer.Serialize(mail) });
                return mail.MailId;
            }
        }

        /// <summary>
        /// Test hook, as a server event would (a fight won, a level passed): adds progress to a mission; it is
        /// finished at the define's MaxProgress.
        /// </summary>
        public void AddMissionProgress(int userId, string defineName, int progress)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                var record = MissionRecordOf(player, defineName);
                if (record != null)
                    AddProgress(player, record, progress, (target, name, value) => SendTo(userId, new ClientSyncUpdateMsg { SyncId = target.SyncId, PropertyName = name, Value = value, Index = -1 }));
            }
        }

        /// <summary>
        /// Test hook, as a server event would (a shop delivery): gives the player count of an item.
        /// </summary>
        public void AddProps(int userId, string defineName, int count)
        {
            lock (_lock)
            {
                foreach (var session in _sessions.Where(s => s.UserId == userId))
                {
                    AddProps(session, _state.FindPlayer(userId), defineName, count);
                    return;
                }
            }
        }

        private JToken DefineOf(string file, string name) => string.IsNullOrEmpty(name) ? null : Config.Get(file)?[name];

        private int WithMail(Session session, int mailId, Func<Session, Player, Mail, int> action)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            return player.Mails.TryGetValue(mailId, out var mail) ? action(session, player, mail) : ProgressErrorCode.MailNotFound;
        }

        private int ReadMail(Session session, Player player, Mail mail)
        {
            if (mail.State == MailState.Unread)
            {
                mail.State = MailState.Read;
                SyncUpdate(session, mail, nameof(Mail.State), (int)mail.State);
            }
            return 0;
        }

        private int TakeMailAttachments(Session session, Player player, Mail mail)
        {
            if (string.IsNullOrEmpty(mail.Award) || mail.State == MailState.HasTaken)
                return ProgressErrorCode.NothingToTake;
            GiveAwards(session, player, mail.Award.Split(','));
            mail.State = MailState.HasTaken;
            SyncUpdate(session, mail, nameof(Mail.State), (int)mail.State);
            return 0;
        }

        private int RemoveMail(Session session, Player player, Mail mail)
        {
            player.Mails.Remove(mail.MailId);
            session.Send(new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Mails), Key = mail.MailId, ItemSyncId = mail.SyncId });
            return 0;
        }

        /// <summary>
        /// Removes those of the mails that exist; none found is an error.
        /// </summary>
        private void HandleBatchRemoveMails(Session session, BatchRemoveMailsReqMsg req)
        {
            var removed = (req.MailIds ?? new int[0]).Count(id => WithMail(session, id, RemoveMail) == 0);
            var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : removed > 0 ? 0 : ProgressErrorCode.MailNotFound;
            session.Send(new BatchRemoveMailsRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Gives the AwardDefines of these names: coin, diamond, power, mission points and items; other kinds are
        /// given by their own features.
        /// </summary>
        private void GiveAwards(Session session, Player player, IEnumerable<string> awards)
        {
            foreach (var name in awards)
            {
                var define = DefineOf("AwardDefines.json", name);
                if (define == null)
                    continue;
                var amount = (int)define["Amount"];
                switch ((string)define["Type"])
                {
                    case nameof(AwardType.Coin): AddCurrency(session, player, CurrencyType.Coin, amount); break;
                    case nameof(AwardType.Diamond): AddCurrency(session, player, CurrencyType.Diamond, amount); break;
                    case nameof(AwardType.Power):
                        player.Power += amount;
                        SyncUpdate(session, player, nameof(Player.Power), player.Power);
                        break;
                    case nameof(AwardType.DailyMissionPoint):
                        player.DailyMissionPoint += amount;
                        SyncUpdate(session, player, nameof(Player.DailyMissionPoint), player.DailyMissionPoint);
                        break;
                    case nameof(AwardType.WeeklyMissionPoint):
                        player.WeeklyMissionPoint += amount;
                        SyncUpdate(session, player, nameof(Player.WeeklyMissionPoint), player.WeeklyMissionPoint);
                        break;
                    case nameof(AwardType.Props): AddProps(session, player, (string)define["ItemName"], amount); break;
                }
            }
        }

        /// <summary>
        /// Adds (or with a negative amount takes) a currency: coin and diamond are the player's, pass and contest
        /// coins are items.
        /// </summary>
        private void AddCurrency(Session session, Player player, CurrencyType type, int amount)
        {
            switch (type)
            {
                case CurrencyType.Coin:
                    player.Coin += amount;
                    SyncUpdate(session, player, nameof(Player.Coin), player.Coin);
                    break;
                case CurrencyType.Diamond:
                    player.Diamond += amount;
                    SyncUpdate(session, player, nameof(Player.Diamond), player.Diamond);
                    break;
                case CurrencyType.PassCoin:
                    AddProps(session, player, GameConsts.PassCoinPropsDefineName, amount);
                    break;
                case CurrencyType.ContestCoin:
                    AddProps(session, player, GameConsts.ContestCoinPropsDefineName, amount);
                    break;
            }
        }

        /// <summary>
        /// Takes a price when the player has enough (the client's not-enough code otherwise).
        /// </summary>
        private int Pay(Session session, Player player, CurrencyType type, int price)
        {
            var code = price <= 0 ? 0 : PlayerCurrencyHelperImpl.CheckCurrencyEnough(player, type, price);
            if (code == 0 && price > 0)
                AddCurrency(session, player, type, -price);
            return code;
        }

        private void AddProps(Session session, Player player, string defineName, int count)
        {
            var record = player.GetPropsRecord(defineName);
            if (record != null)
            {
                record.Count += count;
                SyncUpdate(session, record, nameof(PropsRecord.Count), record.Count);
                return;
            }
            if (count <= 0)
                return;
            record = new PropsRecord { SyncId = _state.NewSyncId(), UserId = player.UserId, Id = _nextItemId++, DefineName = defineName, Count = count };
            player.PropsRecords.Add(record.Id, record);
            session.Send(new ClientSyncLongKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.PropsRecords), Key = record.Id, ObjectBytes = MessagePackSerializer.Serialize(record) });
        }

        /// <summary>
        /// Uses count of an item that can be used (PropsDefines CanUse): the count goes down.
        /// </summary>
        private void HandleUseProps(Session session, UsePropsReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            PropsRecord record = null;
            int code;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (!player.PropsRecords.TryGetValue(req.Id, out record) || req.Count <= 0 || record.Count < req.Count)
                code = ProgressErrorCode.PropsNotFound;
            else if (!((bool?)DefineOf("PropsDefines.json", record.DefineName)?["CanUse"] ?? false))
                code = ProgressErrorCode.PropsCannotUse;
            else
            {
                code = 0;
                AddProps(session, player, record.DefineName, -req.Count);
            }
            session.Send(new UsePropsRspMsg { ErrorCode = code, DefineName = record?.DefineName ?? string.Empty });
        }

        /// <summary>
        /// The player's record of a mission, made (in the define's starting state) the first time it is asked for;
        /// null for an unknown mission.
        /// </summary>
        private MissionRecord MissionRecordOf(Player player, string defineName)
        {
            var define = DefineOf("MissionDefines.json", defineName);
            if (player == null || define == null)
                return null;
            if (!player.MissionRecords.TryGetValue(defineName, out var record))
            {
                record = new MissionRecord
                {
                    SyncId = _state.NewSyncId(),
                    UserId = player.UserId,
                    DefineName = defineName,
                    State = Enum.TryParse<MissionState>((string)define["State"], out var state) ? state : MissionState.Unlocked,
                };
                player.MissionRecords.Add(defineName, record);
                foreach (var session in _sessions.Where(s => s.UserId == player.UserId))
                    session.Send(new ClientSyncStrKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.MissionRecords), Key = defineName, ObjectBytes = MessagePackSerializer.Serialize(record) });
            }
            return record;
        }

        private void AddProgress(Player player, MissionRecord record, int progress, Action<IClientSyncObject, string, object> sync)
        {
            if (record.State != MissionState.Unlocked)
                return;
            var max = (int)DefineOf("MissionDefines.json", record.DefineName)["MaxProgress"];
            record.Progress = Math.Min(max, record.Progress + progress);
            sync(record, nameof(MissionRecord.Progress), record.Progress);
            if (record.Progress >= max)
            {
                record.State = MissionState.Finished;
                sync(record, nameof(MissionRecord.State), (int)record.State);
            }
        }

        /// <summary>
        /// Progress the client reports itself: only for missions whose AddProgressType is not None (a view
        /// opened, a world chat sent, an account bound).
        /// </summary>
        private void HandleReportAddMissionProgress(Session session, ReportAddMissionProgressReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var record = MissionRecordOf(player, req.DefineName);
            int code;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (record == null || (string)DefineOf("MissionDefines.json", req.DefineName)["AddProgressType"] == nameof(AddProgressType.None))
                code = ProgressErrorCode.MissionNotFound;
            else
            {
                code = 0;
                AddProgress(player, record, 1, (target, name, value) => SyncUpdate(session, target, name, value));
            }
            session.Send(new ReportAddMissionProgressRspMsg { ErrorCode = code, DefineName = req.DefineName ?? string.Empty });
        }

        /// <summary>
        /// A finished mission's awards are given once; it is then Taken.
        /// </summary>
        private int TakeMissionAward(Session session, string defineName)
        {
            var player = _state.FindPlayer(session.UserId);
            var record = MissionRecordOf(player, defineName);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (record == null)
                return ProgressErrorCode.MissionNotFound;
            if (record.State == MissionState.Taken)
                return ProgressErrorCode.AlreadyTaken;
            if (record.State != MissionState.Finished)
                return ProgressErrorCode.NotFinished;
            record.State = MissionState.Taken;
            record.FinishTimes++;
            SyncUpdate(session, record, nameof(MissionRecord.State), (int)record.State);
            SyncUpdate(session, record, nameof(MissionRecord.FinishTimes), record.FinishTimes);
            GiveAwards(session, player, DefineOf("MissionDefines.json", defineName)["Awards"].Values<string>());
            return 0;
        }

        /// <summary>
        /// Takes every finished mission of a type; none finished is an error.
        /// </summary>
        private void HandleBatchTakeMissionAward(Session session, BatchTakeMissionAwardReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var taken = player == null ? new List<string>() : player.MissionRecords.Values
                .Where(r => r.State == MissionState.Finished && (string)DefineOf("MissionDefines.json", r.DefineName)?["Type"] == req.Type.ToString())
                .Select(r => r.DefineName).ToList();
            foreach (var name in taken)
                TakeMissionAward(session, name);
            var code = player == null ? ServerErrorCode.NotInGame : taken.Count > 0 ? 0 : ProgressErrorCode.NotFinished;
            session.Send(new BatchTakeMissionAwardRspMsg { ErrorCode = code, DefineNames = taken });
        }

        /// <summary>
        /// A point award (Daily/WeeklyMissionPointAwards[index]) once the points reach its Point; bit index of the
        /// award states marks it taken.
        /// </summary>
        private int TakePointAward(Session session, int index, bool weekly)
        {
            var player = _state.FindPlayer(session.UserId);
            var award = Config.Get(weekly ? "WeeklyMissionPointAwards.json" : "DailyMissionPointAwards.json")?.ElementAtOrDefault(index);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (award == null || index < 0)
                return ServerErrorCode.InvalidArgument;
            var states = weekly ? player.WeeklyMissionPointAwardStates : player.DailyMissionPointAwardStates;
            if (BitHelper.GetBit(states, index))
                return ProgressErrorCode.AlreadyTaken;
            if ((weekly ? player.WeeklyMissionPoint : player.DailyMissionPoint) < (int)award["Point"])
                return ProgressErrorCode.NotFinished;
            states = BitHelper.SetBit(states, index, true);
            if (weekly)
                player.WeeklyMissionPointAwardStates = states;
            else
                player.DailyMissionPointAwardStates = states;
            SyncUpdate(session, player, weekly ? nameof(Player.WeeklyMissionPointAwardStates) : nameof(Player.DailyMissionPointAwardStates), states);
            GiveAwards(session, player, award["Awards"].Values<string>());
            return 0;
        }

        /// <summary>
        /// The sign-in award of a day of this month (SignedinAwards[month - 1][day - 1]): today's is free, a missed
        /// earlier day costs its Price; a later day is not yet open. Each counts one signed-in day.
        /// </summary>
        private int TakeSignedinAward(Session session, int day)
        {
            var player = _state.FindPlayer(session.UserId);
            var today = Clock();
            var award = day >= 1 && day <= DateTime.DaysInMonth(today.Year, today.Month) ? Config.Get("SignedinAwards.json")?[today.Month - 1]?.ElementAtOrDefault(day - 1) : null;
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (award == null)
                return ServerErrorCode.InvalidArgument;
            if (player.GetSignedinAwardState(day))
                return ProgressErrorCode.AlreadyTaken;
            if (day > today.Day)
                return ProgressErrorCode.NotFinished;
            if (day < today.Day)
            {
                var code = Pay(session, player, Enum.Parse<CurrencyType>((string)award["CurrencyType"]), (int)award["Price"]);
                if (code != 0)
                    return code;
            }
            player.SignedinAwardStates = BitHelper.SetBit(player.SignedinAwardStates, day, true);
            player.SignedinDays++;
            SyncUpdate(session, player, nameof(Player.SignedinAwardStates), player.SignedinAwardStates);
            SyncUpdate(session, player, nameof(Player.SignedinDays), player.SignedinDays);
            GiveAwards(session, player, new[] { (string)award["Award"] });
            return 0;
        }

        /// <summary>
        /// AccSignedinAwards[index] once the signed-in days reach its Days.
        /// </summary>
        private int TakeAccSignedinAward(Session session, int index)
        {
            var player = _state.FindPlayer(session.UserId);
            var award = index < 0 ? null : Config.Get("AccSignedinAwards.json")?.ElementAtOrDefault(index);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (award == null)
                return ServerErrorCode.InvalidArgument;
            if (player.GetAccSignedinAwardState(index))
                return ProgressErrorCode.AlreadyTaken;
            if (player.SignedinDays < (int)award["Days"])
                return ProgressErrorCode.NotFinished;
            player.AccSignedinAwardStates = BitHelper.SetBit(player.AccSignedinAwardStates, index, true);
            SyncUpdate(session, player, nameof(Player.AccSignedinAwardStates), player.AccSignedinAwardStates);
            GiveAwards(session, player, award["Awards"].Values<string>());
            return 0;
        }

        /// <summary>
        /// Composes (level 0) or levels up a card: the level's row of PropsCardLevelTable takes its fragments and
        /// price; the card's Skills bound the level.
        /// </summary>
        private int UpLevelPropsCard(Session session, string defineName)
        {
            var player = _state.FindPlayer(session.UserId);
            var define = DefineOf("PropsCardDefines.json", defineName);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (define == null || !player.PropsCards.TryGetValue(defineName, out var card))
                return ServerErrorCode.InvalidArgument;
            var row = Config.Get("PropsCardLevelTable.json")?.FirstOrDefault(r => (int)r["Level"] == card.Level);
            if (row == null || card.Level >= define["Skills"].Count())
                return ServerErrorCode.InvalidArgument;
            if (player.Score < (int)define["UnlockedScore"] || player.DivisionExp < (int)define["UnlockedDivisionExp"])
                return ProgressErrorCode.CardLocked;
            if (card.FragmentCount < (int)row["UpFragmentCount"])
                return ProgressErrorCode.NotEnoughFragments;
            var code = Pay(session, player, Enum.Parse<CurrencyType>((string)row["UpCurrencyType"]), (int)row["UpPrice"]);
            if (code != 0)
                return code;
            card.FragmentCount -= (int)row["UpFragmentCount"];
            card.Level++;
            SyncUpdate(session, card, nameof(PropsCard.FragmentCount), card.FragmentCount);
            SyncUpdate(session, card, nameof(PropsCard.Level), card.Level);
            return 0;
        }

        private void AddFragments(Session session, Player player, string fragmentName, int count)
        {
            var cardName = (string)DefineOf("PropsCardFragmentDefines.json", fragmentName)?["ComposedCard"];
            if (cardName != null && player.PropsCards.TryGetValue(cardName, out var card))
            {
                card.FragmentCount += count;
                SyncUpdate(session, card, nameof(PropsCard.FragmentCount), card.FragmentCount);
            }
        }

        /// <summary>
        /// Draws a package of card fragments (Chase 1, Smart 3, Speed 5, at random among the cards whose unlock
        /// score and division the player has reached): a chase package is free while
        /// the player has free draws out of their cooldown (Misc.ChaseFreeDrawCd), any other draw costs the price of
        /// PropsPackageDrawings.
        /// </summary>
        private void HandleDrawPropsCard(Session session, DrawPropsCardReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var drawing = Config.Get("PropsPackageDrawings.json")?[req.Type.ToString()];
            var names = new List<string>();
            int code;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (drawing == null)
                code = ServerErrorCode.InvalidArgument;
            else if (req.Type == PropsPackageType.Chase && player.ChaseFreeDrawTimes > 0 && player.ChaseFreeDrawCdExpiredTimestamp <= UnixTimestamp.Now)
            {
                code = 0;
                player.ChaseFreeDrawTimes--;
                player.ChaseFreeDrawCdExpiredTimestamp = UnixTimestamp.Now + Config.MiscInt("ChaseFreeDrawCd", 0);
                SyncUpdate(session, player, nameof(Player.ChaseFreeDrawTimes), player.ChaseFreeDrawTimes);
                SyncUpdate(session, player, nameof(Player.ChaseFreeDrawCdExpiredTimestamp), player.ChaseFreeDrawCdExpiredTimestamp);
            }
            else
                code = Pay(session, player, Enum.Parse<CurrencyType>((string)drawing["CurrencyType"]), (int)drawing["Price"]);
            if (code == 0)
            {
                var cards = (JObject)Config.Get("PropsCardDefines.json");
                var fragments = ((JObject)Config.Get("PropsCardFragmentDefines.json")).Properties()
                    .Where(p => cards[(string)p.Value["ComposedCard"]] is JToken card && player.Score >= (int)card["UnlockedScore"] && player.DivisionExp >= (int)card["UnlockedDivisionExp"])
                    .Select(p => p.Name).ToList();
                var random = new Random();
                var count = req.Type == PropsPackageType.Chase ? 1 : req.Type == PropsPackageType.Smart ? 3 : 5;
                for (var i = 0; i < count && fragments.Count > 0; i++)
                    names.Add(fragments[random.Next(fragments.Count)]);
                foreach (var name in names)
                    AddFragments(session, player, name, 1);
            }
            session.Send(new DrawPropsCardRspMsg { ErrorCode = code, DefineNames = names });
        }

        /// <summary>
        /// Puts an owned card in a slot of a suit (slotIndex 0-3, a slot unlocked by PropsCardSlotUnlockConditions),
        /// leaving any other slot it was in; slotIndex -1 takes it off.
        /// </summary>
        private int WearPropsCard(Session session, string defineName, int suitIndex, int slotIndex)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (!player.PropsCardSuits.TryGetValue(suitIndex, out var suit) || !player.PropsCards.TryGetValue(defineName ?? string.Empty, out var card) || slotIndex < -1 || slotIndex > 3)
                return ServerErrorCode.InvalidArgument;
            if (card.Level <= 0)
                return ProgressErrorCode.CardLocked;
            var condition = slotIndex < 0 ? null : Config.Get("PropsCardSlotUnlockConditions.json")?.ElementAtOrDefault(slotIndex);
            if (condition != null && (player.Score < (int)condition["Score"] || player.DivisionExp < (int)condition["DivisionExp"]))
                return ProgressErrorCode.CardLocked;
            var worn = suit.IndexOf(defineName);
            if (slotIndex < 0 && worn < 0)
                return ServerErrorCode.InvalidArgument;
            if (worn >= 0)
            {
                suit.SetSlot(worn, string.Empty);
                SyncUpdate(session, suit, "Slot" + worn, string.Empty);
            }
            if (slotIndex >= 0)
            {
                suit.SetSlot(slotIndex, defineName);
                SyncUpdate(session, suit, "Slot" + slotIndex, defineName);
            }
            return 0;
        }

        private void HandleSetCurrentPropsCardSuitIndex(Session session, SetCurrentPropsCardSuitIndexReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = player == null ? ServerErrorCode.NotInGame : player.PropsCardSuits.ContainsKey(req.SuitIndex) ? 0 : ServerErrorCode.InvalidArgument;
            if (code == 0)
            {
                player.CurrentPropsCardSuitIndex = req.SuitIndex;
                SyncUpdate(session, player, nameof(Player.CurrentPropsCardSuitIndex), req.SuitIndex);
            }
            session.Send(new SetCurrentPropsCardSuitIndexRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Starts unlocking a locked box (UnlockTimestamp 0) when no other box is unlocking; it opens for free once
        /// its UnlockDuration has passed. (Box.State's getter reads the client's defines, so it is only set here.)
        /// </summary>
        private void HandleUnlockBox(Session session, UnlockBoxReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            int code;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (!player.Boxes.TryGetValue(req.BoxId, out var box))
                code = ProgressErrorCode.BoxNotFound;
            else if (box.UnlockTimestamp != 0 || player.Boxes.Values.Any(b => b.UnlockTimestamp > UnixTimestamp.Now))
                code = ProgressErrorCode.BoxCannotUnlock;
            else
            {
                code = 0;
                box.UnlockTimestamp = UnixTimestamp.Now + (int)DefineOf("BoxDefines.json", box.DefineName)["UnlockDuration"];
                box.State = BoxState.Unlocking;
                SyncUpdate(session, box, nameof(Box.UnlockTimestamp), box.UnlockTimestamp);
                SyncUpdate(session, box, nameof(Box.State), (int)BoxState.Unlocking);
            }
            session.Send(new UnlockBoxRspMsg { ErrorCode = code, BoxId = req.BoxId });
        }

        /// <summary>
        /// Opens a box: free once unlocked, else for one UnlockedOpenCurrencyType a started Misc.UnlockedOpenUnitDuration
        /// of the time left. It gives one of its BoxAwardDefines, drawn by Probability (coin, an item or card
        /// fragments), and is gone.
        /// </summary>
        private void HandleOpenBox(Session session, OpenBoxReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var rsp = new OpenBoxRspMsg { BoxId = req.BoxId, BoxAwardDefineName = string.Empty, FragmentDefineNames = new List<string>() };
            if (player == null)
                rsp.ErrorCode = ServerErrorCode.NotInGame;
            else if (!player.Boxes.TryGetValue(req.BoxId, out var box))
                rsp.ErrorCode = ProgressErrorCode.BoxNotFound;
            else
            {
                var define = DefineOf("BoxDefines.json", box.DefineName);
                var unit = Math.Max(1, Config.MiscInt("UnlockedOpenUnitDuration", 600));
                var left = box.UnlockTimestamp == 0 ? (long)define["UnlockDuration"] : Math.Max(0, box.UnlockTimestamp - UnixTimestamp.Now);
                rsp.ErrorCode = Pay(session, player, Enum.Parse<CurrencyType>((string)define["UnlockedOpenCurrencyType"]), (int)((left + unit - 1) / unit));
                if (rsp.ErrorCode == 0)
                {
                    var awards = define["Awards"].Values<string>().Select(name => (name, award: DefineOf("BoxAwardDefines.json", name))).Where(a => a.award != null).ToList();
                    var roll = new Random().Next(Math.Max(1, awards.Sum(a => (int)a.award["Probability"])));
                    var (name, award) = awards.First(a => (roll -= (int)a.award["Probability"]) < 0);
                    rsp.BoxAwardDefineName = name;
                    var amount = (int)award["Amount"];
                    switch ((string)award["Type"])
                    {
                        case nameof(BoxAwardType.Coin): AddCurrency(session, player, CurrencyType.Coin, amount); break;
                        case nameof(BoxAwardType.Props): AddProps(session, player, (string)award["ItemName"], amount); break;
                        case nameof(BoxAwardType.Fragment):
                            rsp.FragmentDefineNames.AddRange(Enumerable.Repeat((string)award["ItemName"], amount));
                            AddFragments(session, player, (string)award["ItemName"], amount);
                            break;
                    }
                    player.Boxes.Remove(box.Id);
                    session.Send(new ClientSyncLongKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Boxes), Key = box.Id, ItemSyncId = box.SyncId });
                }
            }
            session.Send(rsp);
        }
    
        /// <summary>
        /// A finished achievement's awards, once; it is then Taken.
        /// </summary>
        private int TakeAchievementAward(Session session, string defineName)
        {
            var player = _state.FindPlayer(session.UserId);
            var define = DefineOf("AchievementDefines.json", defineName);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (define == null || !player.AchievementRecords.TryGetValue(defineName, out var record))
                return ProgressErrorCode.NotFinished;
            if (record.State == AchievementState.Taken)
                return ProgressErrorCode.AlreadyTaken;
            if (record.State != AchievementState.Finished)
                return ProgressErrorCode.NotFinished;
            record.State = AchievementState.Taken;
            SyncUpdate(session, record, nameof(AchievementRecord.State), (int)record.State);
            GiveAwards(session, player, define["Awards"].Values<string>());
            return 0;
        }

        /// <summary>
        /// A finished chapter cover's awards (ChapterCoverDefines), once; it is then Taken.
        /// </summary>
        private int TakeChapterCoverAward(Session session, string defineName)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (defineName == null || !player.ChapterCovers.TryGetValue(defineName, out var cover))
                return ServerErrorCode.InvalidArgument;
            if (cover.State == ChapterCoverState.Taken)
                return ProgressErrorCode.AlreadyTaken;
            if (cover.State != ChapterCoverState.Finished)
                return ProgressErrorCode.NotFinished;
            cover.State = ChapterCoverState.Taken;
            SyncUpdate(session, cover, nameof(ChapterCover.State), (int)cover.State);
            GiveAwards(session, player, DefineOf("ChapterCoverDefines.json", defineName)["Awards"].Values<string>());
            return 0;
        }

        /// <summary>
        /// The daily or weekly gift of the player's VIP level (VipLevelTable by VipGrowth) while the VIP is valid and
        /// the gift is there (HasVipDailyAward / HasVipWeeklyAward, set by the server's day and week reset).
        /// </summary>
        private int TakeVipAward(Session session, bool weekly)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (player.VipExpiredTimestamp <= UnixTimestamp.Now || !(weekly ? player.HasVipWeeklyAward : player.HasVipDailyAward))
                return ProgressErrorCode.NotFinished;
            var level = Config.Get("VipLevelTable.json")?.LastOrDefault(l => (int)l["ThresholdGrowth"] <= player.VipGrowth);
            if (weekly)
                player.HasVipWeeklyAward = false;
            else
                player.HasVipDailyAward = false;
            SyncUpdate(session, player, weekly ? nameof(Player.HasVipWeeklyAward) : nameof(Player.HasVipDailyAward), false);
            GiveAwards(session, player, level?[weekly ? "WeeklyAwards" : "DailyAwards"]?.Values<string>() ?? Enumerable.Empty<string>());
            return 0;
        }
    }
}
