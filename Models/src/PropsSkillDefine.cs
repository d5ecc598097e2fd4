using Common;

namespace Models
{
    /// <summary>
    /// A skill fired in a fight. EntityType names the skill class that is created for it, e.g.
    /// ZhaDanSkill.
    /// </summary>
    [Define("PropsSkillDefines.json")]
    public class PropsSkillDefine : Define
    {
        public PropsSkillType SkillType { get; set; }
        public LastStandSkillCategory Category { get; set; }
        public string Icon { get; set; }
        public string BuffIcon { get; set; }
        /// <summary>
        /// Duration of the effect in milliseconds.
        /// </summary>
        public long Duration { get; set; }
        /// <summary>
        /// How many cell pairs the skill picks.
        /// </summary>
        public int CellPairCount { get; set; }
        /// <summary>
        /// Prefabs of the effect shown where the skill is fired and where it hits.
        /// </summary>
        public string FireEffect { get; set; }
        public string HitEffect { get; set; }
        public float HitEffectScaleX { get; set; }
        public float HitEffectScaleY { get; set; }
        public string HitSound { get; set; }
        /// <summary>
        /// Texts of the card info; an empty one hides its row.
        /// </summary>
        public string CDTimeDescription { get; set; }
        public string MaxFireCountDescription { get; set; }
        public string DurationDescription { get; set; }
        public string CellPairCountDescription { get; set; }

        /// <summary>
        /// The hit effect scales start at 1, so a define that omits them shows the effect at its
        /// own size.
        /// </summary>
        public PropsSkillDefine()
        {
            HitEffectScaleX = 1f;
            HitEffectScaleY = 1f;
        }
    }
}
