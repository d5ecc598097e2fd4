/*
 * Holds the three database names used by the models and the fixed table names. Init writes all
 * three names in one call, and each name has a private setter, so Init is the only place in this
 * class that changes them. Until Init runs, all three names are null. The nested Table class holds
 * only constant strings, so it needs no setup.
 */
namespace Models
{
    public static class DbConfig
    {
        /// <summary>
        /// Set only through Init. It is null before that call.
        /// </summary>
        public static string DefaultDatabase
        {
            get;
            private set;
        }

        public static string LogDatabase
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null when Init is called with only two arguments.
        /// </summary>
        public static string ImageDatabase
        {
            get;
            private set;
        }

        /// <summary>
        /// Each call overwrites all three names. Calling it again without imageDatabase sets
        /// ImageDatabase back to null, even if an earlier call gave it a value.
        /// </summary>
        public static void Init(string defaultDatabase, string logDatabase, string imageDatabase = null)
        {
            DefaultDatabase = defaultDatabase;
            LogDatabase = logDatabase;
            ImageDatabase = imageDatabase;
        }

        /// <summary>
        /// These are const strings, so the compiler copies each value into the code that uses it.
        /// After changing a value here, any other assembly that reads it must be recompiled.
        /// </summary>
        public static class Table
        {
            public const string Account = "account";
            public const string CurrencyLog = "currencylog";
            public const string OperationLog = "operationlog";
            public const string FightLog = "fightlog";
            public const string FightPlayerLog = "fightplayerlog";
            public const string PropsSkillLog = "propsskilllog";
            public const string OnlineLog = "onlinelog";
            public const string DurationLog = "durationlog";
            public const string VipDailyAwardLog = "vipdailyawardlog";
            public const string VipWeeklyAwardLog = "vipweeklyawardlog";
            public const string PVELog = "pvelog";
            public const string PayOrder = "payorder";
            public const string SubOrder = "suborder";
            public const string PlayerBaseInfo = "playerbaseinfo";
            public const string Schedule = "schedule";
            public const string MissionRecord = "missionrecord";
            public const string MailPool = "mailpool";
            public const string Mail = "mail";
            public const string Friend = "friend";
            public const string AchievementRecord = "achievementrecord";
            public const string FightReplyRecords = "fightreplyrecords";
            public const string Block = "block";
            public const string ComplainRecord = "complainrecords";
            public const string LastWeekScoreRank = "lastweekscorerank";
            public const string LastSeasonDivisionRank = "lastseasondivisionrank";
            public const string LastWeekPassRank = "lastweekpassrank";
            public const string LastWeekStarRank = "lastweekstarrank";
            public const string PVELevelRecord = "pvelevelrecord";
            public const string PropsRecord = "propsrecord";
            public const string Buff = "buff";
            public const string PropsCard = "propscard";
            public const string PropsCardSuit = "propscardsuit";
            public const string MessageBoardRecord = "messageboardrecord";
            public const string MessageBoardLimit = "messageboardlimit";
            public const string MessageBoardLike = "messageboardlike";
            public const string LineGridRace = "linegridrace";
            public const string Box = "box";
            public const string BoxLimit = "boxlimit";
            public const string BoxAwardLimit = "boxawardlimit";
            public const string Photo = "photo";
            public const string Images = "images";
            public const string PassStockGoods = "passstockgoods";
            public const string Family = "family";
            public const string FamilyMember = "familymember";
            public const string FamilyJoinRequest = "familyjoinrequest";
            public const string FamilyLog = "familylog";
            public const string HeadFrame = "headframe";
            public const string Disguise = "disguise";

            public const string PersonalLineGridRace = "personallinegridrace";
            public const string FamilyJoinInvite = "familyjoininvite";
            public const string ChapterCover = "chaptercover";
            public const string ChapterElement = "chapterelement";

            public const string FriendPowerRecord = "friendpowerrecord";

            public const string LikeLimit = "likelimit";
            public const string PlayerChatTimeItem = "playerchattimeitem";
            public const string GoodsLimit = "goodslimit";

            public const string Hint = "Hint";
        }
    }
}
