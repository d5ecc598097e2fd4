/*
 * Maps a skill type to the tracker that shows its remaining time. Three listed types each get a
 * new CommonSkillEffectDuration, the other listed types get null, and any value not listed throws
 * ArgumentOutOfRangeException.
 */
using System;
using SkillEffects;

namespace SkillsEffects.EffectDuration
{
    public static class EffectDurationFactory
    {
        public static ISkillEffectDuration Create(PropsSkillType skillEffectType)
        {
            ISkillEffectDuration effectDuration = null;
            switch (skillEffectType)
            {
                case PropsSkillType.MengYanSkill:
                    effectDuration = new CommonSkillEffectDuration();
                    break;
                case PropsSkillType.DongJieSkill:
                    effectDuration = new CommonSkillEffectDuration();
                    break;
                case PropsSkillType.WuDiSkill:
                    effectDuration = new CommonSkillEffectDuration();
                    break;
                // These types have no timed effect to display, so the method returns the null it
                // started with.
                case PropsSkillType.ChongLieSkill:
                case PropsSkillType.ZhaDanSkill:
                case PropsSkillType.ZhiNanZhenSkill:
                case PropsSkillType.LuoPanSkill:
                case PropsSkillType.KongJianTunShiSkill:
                case PropsSkillType.JingQueDaJiSkill:
                case PropsSkillType.TongHuaSkill:
                case PropsSkillType.ZhangAiSkill:
                case PropsSkillType.ChuiZiSkill:
                case PropsSkillType.ShiZiPaoSkill:
                case PropsSkillType.ZhaYaoSkill:
                case PropsSkillType.MagicStickSkill:
                case PropsSkillType.Default:
                    break;
                // Throws for enum values missing from every case, so a newly added skill type
                // fails here until it is listed.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return effectDuration;
        }
    }
}
