/*
 * Skill effect that adds no behaviour, passing its skill and the ZhangAiSkill type to the base.
 */
using AppCore.PropsSkills;
using UnityEngine;

namespace SkillEffects
{
    public class ZhangAiSkill : BaseSkillEffect
    {
        public ZhangAiSkill(BasePropsSkill skill) : base(skill, PropsSkillType.ZhangAiSkill)
        {
        }
    }
}
