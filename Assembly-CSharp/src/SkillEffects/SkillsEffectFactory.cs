/*
 * Maps a prop skill to its effect class by parsing the definition's EntityType string into
 * PropsSkillType. The base constructor already subscribes the returned effect to the skill's fire
 * event, so callers must still Init it before a fire and UnInit it to detach. Some types share one
 * class; a failed parse or a type without its own case falls back to SkillNotNeedEffect and logs a
 * warning.
 */
using System;
using AppCore.PropsSkills;
using UnityEngine;

namespace SkillEffects
{
    public static class SkillsEffectFactory
    {
        public static BaseSkillEffect CreateSkillEffect(BasePropsSkill skill)
        {
            // This TryParse overload is case-sensitive, so "chongLieSkill" fails and becomes
            // Default. A numeric string parses even when it is not a defined member, and then
            // reaches the default branch.
            if (!Enum.TryParse(skill.Define.EntityType, out PropsSkillType skillType))
            {
                // Default has no case below, so it falls through to SkillNotNeedEffect.
                skillType = PropsSkillType.Default;
            }

            BaseSkillEffect effect;
            switch (skillType)
            {
                case PropsSkillType.ChongLieSkill:
                    effect = new ChongLieSkill(skill, skillType);
                    break;
                case PropsSkillType.ZhaDanSkill:
                    effect = new ZhaDanSkill(skill, skillType);
                    break;
                case PropsSkillType.ZhiNanZhenSkill:
                    effect = new ZhiNanZhenSkill(skill, skillType);
                    break;
                case PropsSkillType.LuoPanSkill:
                    effect = new LuoPanSkill(skill, skillType);
                    break;
                case PropsSkillType.KongJianTunShiSkill:
                    effect = new KongJianTunShiSkill(skill, skillType);
                    break;
                case PropsSkillType.JingQueDaJiSkill:
                    effect = new JingQueDaJiSkill(skill, skillType);
                    break;
                // Both types use the same effect, which shows hits at the listed cells of the
                // target's grid.
                case PropsSkillType.TongHuaSkill:
                case PropsSkillType.ZhangAiSkill:
                    effect = new ShowEffectAtCellPos(skill, skillType);
                    break;
                case PropsSkillType.MengYanSkill:
                    effect = new MengYanSkill(skill, skillType);
                    break;
                // All four types share the per-cell clearing effect.
                case PropsSkillType.ChuiZiSkill:
                case PropsSkillType.ShiZiPaoSkill:
                case PropsSkillType.ZhaYaoSkill:
                case PropsSkillType.MagicStickSkill:
                    effect = new GeneralClearEffect(skill, skillType);
                    break;
                case PropsSkillType.DongJieSkill:
                    effect = new DongJieSkill(skill, skillType);
                    break;
                case PropsSkillType.WuDiSkill:
                    effect = new WuDiSkill(skill, skillType);
                    break;
                default:
                    // Any parsed value without a case lands here, and the effect keeps that parsed
                    // value as its PropsSkillType.
                    effect = new SkillNotNeedEffect(skill, skillType);
                    Debug.LogWarning($"技能[{skill.Define.DisplayName}] 可能缺少ui实现");
                    break;
            }

            return effect;
        }
    }
}
