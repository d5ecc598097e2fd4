/*
 * On every fire, registers itself with the effect duration manager for the target, if that manager
 * exists. When the local player is hit, it also shows a black mask over the local board for the
 * skill's Duration.
 */
using AppCore.PropsSkills;
using System.Collections.Generic;


namespace SkillEffects
{
    public class MengYanSkill : BaseSkillEffect
    {
        public MengYanSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            View.MyCheckerboard.ShowBlackMask(true, skill.Define.Duration);
        }


        protected override void DoFire(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            View.EffectDurationManager?.AddSkillEffectDuration(targetId, this);
        }
    }
}
