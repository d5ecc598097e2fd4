/*
 * Skill effect with no overrides, relying wholly on base class behaviour.
 */
using AppCore.PropsSkills;

namespace SkillEffects
{
    public class SkillNotNeedEffect : BaseSkillEffect
    {
        public SkillNotNeedEffect (BasePropsSkill skill, PropsSkillType skillType) : base(skill, skillType)
        {

        }
    }
}
