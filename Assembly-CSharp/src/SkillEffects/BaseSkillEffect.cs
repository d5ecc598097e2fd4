/*
 * Base class that turns a prop skill's fire event into on-screen feedback. The constructor
 * subscribes OnFire to the skill's OnFireEvent and UnInit removes it, so an instance keeps
 * reacting to fires until UnInit runs. Init stores the fight view that OnFire and subclasses read,
 * so it must run before the first fire. On each fire, subclasses get DoFire for every target and
 * DoOnAttackMe only when the local user is the target. A hit sound then plays, and a pooled
 * projectile flies from the attacker's status position to the target's.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using DG.Tweening;
using Models;
using UnityEngine;

namespace SkillEffects
{
    public abstract class BaseSkillEffect
    {
        public PropsSkillType PropsSkillType { get; private set; }
        public PropsSkillDefine PropsSkillDefine => PropsSkill.Define;

        protected BasePropsSkill PropsSkill { get; private set; }

        protected ILineFightView View { get; private set; }

        protected virtual void DoInit()
        {
        }

        protected virtual void DoUnInit()
        {
        }


        protected BaseSkillEffect(BasePropsSkill skill, PropsSkillType skillType)
        {
            PropsSkill = skill;
            PropsSkillType = skillType;
            PropsSkill.OnFireEvent += OnFire;
        }

        public void Init(ILineFightView view)
        {
            // DoInit runs before View is assigned, so a DoInit override must not read View.
            DoInit();
            View = view;
        }

        public void UnInit()
        {
            DoUnInit();
            PropsSkill.OnFireEvent -= OnFire;
        }

        private void OnFire(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            // DoFire runs before DoOnAttackMe, so a subclass's per-fire work always precedes its
            // local-target work.
            DoFire(skill, attackerId, targetId, cells);
            if (targetId == PlayerManager.MyUserId)
            {
                DoOnAttackMe(skill, attackerId, targetId, cells);
            }

            if (!string.IsNullOrEmpty(skill.Define.HitSound))
            {
                UISound.GetInstance().PlayOneShot(skill.Define.HitSound);
            }

            IFightPlayerStatus attackerStatus;
            // If either player's status is missing, only the projectile is skipped; the hooks and
            // the sound have already run.
            if (!View.TrgGetPlayerStatus(attackerId, out attackerStatus))
            {
                return;
            }

            IFightPlayerStatus targetStatus;
            if (!View.TrgGetPlayerStatus(targetId, out targetStatus))
            {
                return;
            }

            // The projectile comes from the pool and goes back to it when the move tween
            // completes.
            var effect = GameObjectPool.Allocate(skill.Define.FireEffect);
            var effectItem = effect.GetComponent<PropsHitEffectItem>();
            effectItem.transform.SetParent(View.Transform);
            effectItem.transform.localScale = attackerStatus.EffectParam.StartScale;
            effectItem.transform.position = attackerStatus.EffectParam.StartPos;
            effectItem.SetIcon(skill.Define.Icon);
            effect.SetActive(true);
            effectItem.transform
                .DOMove(targetStatus.EffectParam.EndPos, attackerStatus.EffectParam.Duration)
                .OnComplete(() => GameObjectPool.Free(effect));
            // This scale tween uses the same duration as the move, so the size change ends when
            // the object is freed.
            effectItem.transform
                .DOScale(targetStatus.EffectParam.EndScale, attackerStatus.EffectParam.Duration);
        }

        /// <summary>
        /// Empty by default, so subclasses override only the hooks they need.
        /// </summary>
        protected virtual void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
        }

        protected virtual void DoFire(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
        }
    }
}
