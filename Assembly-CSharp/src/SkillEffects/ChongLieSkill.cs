/*
 * Skill effect that, when the local player is the target, places one pooled hit effect at the
 * fight view's own origin at unit scale. For other targets it adds nothing to the base fire
 * handling.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using UnityEngine;

namespace SkillEffects
{
    public class ChongLieSkill : BaseSkillEffect
    {
        public ChongLieSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            var effectGo = GameObjectPool.Allocate(PropsSkill.Define.HitEffect);
            effectGo.transform.SetParent(View.Transform);
            // A zero local position after parenting puts the effect at the view's origin rather
            // than over any cell.
            effectGo.transform.localPosition = Vector3.zero;
            effectGo.transform.localScale = Vector3.one;
        }
    }
}
