/*
 * Skill effect that, on every fire and whoever the target is, registers itself with the view's
 * effect duration manager for the target player. The registration is skipped when that manager is
 * null.
 */
using AppCore.PropsSkills;
using System.Collections.Generic;


namespace SkillEffects
{
    public class DongJieSkill : BaseSkillEffect
    {
        public DongJieSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoFire(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            View.EffectDurationManager?.AddSkillEffectDuration(targetId, this);
        }
    }
}
