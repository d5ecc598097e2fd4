/*
 * When fired, registers this effect with the view's duration manager under the target id. Nothing
 * happens when no manager exists.
 */
using AppCore.PropsSkills;
using System.Collections.Generic;

namespace SkillEffects
{
    public class WuDiSkill : BaseSkillEffect
    {
        public WuDiSkill(BasePropsSkill skill, PropsSkillType skillType) : base(skill, skillType)
        {
        }

        protected override void DoFire(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            View.EffectDurationManager?.AddSkillEffectDuration(targetId, this);
        }
    }
}
