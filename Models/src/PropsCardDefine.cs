using Common;

namespace Models
{
    /// <summary>
    /// A props card. A card is locked at PropsCardLevelManager.MinLevel (0) and gains a level each
    /// upgrade; Skills holds the skill of each owned level, so its length is the highest level.
    /// </summary>
    [Define("PropsCardDefines.json")]
    public class PropsCardDefine : Define
    {
        public PropsCardType Type { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// Video file shown in the card info, relative to the video url of the client config.
        /// </summary>
        public string Video { get; set; }
        /// <summary>
        /// The card is unlocked by score when UnlockedScore is above 0, otherwise by division exp.
        /// </summary>
        public int UnlockedScore { get; set; }
        public int UnlockedDivisionExp { get; set; }
        /// <summary>
        /// PropsSkillDefine names; the first is the skill of level 1.
        /// </summary>
        public string[] Skills { get; set; }

        public int MaxLevel
        {
            get { return Skills.Length; }
        }

        /// <summary>
        /// Skills starts empty rather than null, so a card that omits it has MaxLevel 0.
        /// </summary>
        public PropsCardDefine()
        {
            Skills = new string[0];
        }

        /// <summary>
        /// The row of the level table for a card at this level; it holds the cost of the next
        /// upgrade.
        /// </summary>
        public PropsCardLevelItem GetLevelItem(int level)
        {
            return Singleton<PropsCardLevelManager>.Instance.GetItem(level);
        }

        /// <summary>
        /// Returns null for the locked level and for levels above MaxLevel. With Skills A, B, C,
        /// level 1 gives A and level 3 gives C.
        /// </summary>
        public PropsSkillDefine GetPropsSkillDefineByLevel(int level)
        {
            var index = level - Singleton<PropsCardLevelManager>.Instance.MinLevel - 1;
            if (index < 0 || index >= Skills.Length)
            {
                return null;
            }
            return Singleton<DefineManager>.Instance.GetDefine<PropsSkillDefine>(Skills[index]);
        }
    }
}
