/*
 * Describes a mission as loaded from MissionDefines.json, together with the record for a
 * point-based award. It can also test whether the current local time falls inside the mission's
 * time range.
 */
using System;
using Common;

namespace Models
{
    [Define("MissionDefines.json")]
    public class MissionDefine : Define
    {
        public MissionType Type { get; set; }
        public AddProgressType AddProgressType { get; set; }
        public MissionResetMode ResetMode { get; set; }
        public int Order { get; set; }
        public MissionState State { get; set; }
        public int MaxProgress { get; set; }
        public int MaxFinishTimes { get; set; }
        public bool ShareProgress { get; set; }
        public string[] NextMissions { get; set; }
        public string SpriteAtlas { get; set; }
        public string AwardIcon { get; set; }
        public string[] Awards { get; set; }
        public RangeTimeSpan TimeRange { get; set; }
        public string PVELevelName { get; set; }
        public string Activity { get; set; }
        /// <summary>
        /// Resolved by name through DefineManager on each read; nothing is cached here.
        /// </summary>
        public ActivityDefine ActivityDefine
        {
            get { return Singleton<DefineManager>.Instance.GetDefine<ActivityDefine>(Activity); }
        }
        public string[] ItemNames { get; set; }
        public string MapName { get; set; }
        public string GoodsName { get; set; }
        public string GoToViewAndParams { get; set; }

        public bool InTimeRange()
        {
            // A mission with no TimeRange counts as outside any range, so this returns false
            // rather than true. Only the hour, minute and second of the local clock are passed, so
            // the date plays no part.
            if (TimeRange != null)
            {
                var now = DateTime.Now;
                return TimeRange.In(now.Hour, now.Minute, now.Second);
            }
            return false;
        }
    }
    
    public class MissionPointAward
    {
        public int Point { get; set; }
        public string Icon { get; set; }
        public string[] Awards { get; set; }
    }
}
