/*
 * Keeps one duration tracker per user and skill type. A tracker is created on the first
 * AddSkillEffectDuration and dropped through RemoveSkillEffectDuration, which trackers call
 * themselves when their time runs out. Listeners learn of each creation and removal through the
 * two events. Init must run before any other call because it rents the outer dictionary from a
 * pool, and UnInit destroys every tracker and hands all dictionaries back to their pools.
 */
using System;
using System.Collections.Generic;
using AppCore.Utility;
using Common;
using SkillEffects;
using UnityEngine;

namespace SkillsEffects.EffectDuration
{
    public class EffectDurationManager
    {
        /// <summary>
        /// 增加效果持续时间UI的事件。参数依次为：EffectDurationManager，uid， ISkillEffectDuration
        /// </summary>
        public event Action<EffectDurationManager, int, ISkillEffectDuration> OnAddSkillEffectDuration;
        /// <summary>
        /// 移除效果持续时间UI的事件。参数依次为：EffectDurationManager，uid， ISkillEffectDuration
        /// </summary>
        public event Action<EffectDurationManager, int, ISkillEffectDuration> OnRemoveSkillEffectDuration;
    
        /// <summary>
        /// The outer key is the user id and the inner key is the skill type; both levels come from
        /// DictionaryPool.
        /// </summary>
        private Dictionary<int, Dictionary<PropsSkillType, ISkillEffectDuration>> _skillEffectDurations;

        public void Init()
        {
            _skillEffectDurations = DictionaryPool<int, Dictionary<PropsSkillType, ISkillEffectDuration>>.Instance.Rent();
        }

        public void UnInit()
        {
            foreach (var (_, skillEffectDurations) in _skillEffectDurations)
            {
                foreach (var (_, skillEffectDuration) in skillEffectDurations)
                {
                    skillEffectDuration.Destroy();
                }
                DictionaryPool<PropsSkillType, ISkillEffectDuration>.Instance.Return(skillEffectDurations);
            }
            DictionaryPool<int, Dictionary<PropsSkillType, ISkillEffectDuration>>.Instance.Return(_skillEffectDurations);
        }
    

        public ISkillEffectDuration AddSkillEffectDuration(int userId, SkillEffects.BaseSkillEffect skillEffect)
        {
            if (!_skillEffectDurations.TryGetValue(userId, out var skillEffectDurations))
            {
                skillEffectDurations = DictionaryPool<PropsSkillType, ISkillEffectDuration>.Instance.Rent();
                _skillEffectDurations.Add(userId, skillEffectDurations);
            }

            var skillEffectType = skillEffect.PropsSkillType;
            if (!skillEffectDurations.TryGetValue(skillEffectType, out var skillEffectDuration))
            {
                // The add event fires before Update below, so a listener sees the new tracker with
                // a duration of zero.
                skillEffectDuration = EffectDurationFactory.Create(skillEffectType);
                skillEffectDuration.Init(this, userId, skillEffectType, skillEffect.PropsSkillDefine.BuffIcon);
                skillEffectDurations.Add(skillEffectType, skillEffectDuration);
                OnAddSkillEffectDuration?.Invoke(this, userId, skillEffectDuration);
            }
            // Runs for new and existing trackers alike, so applying a skill that is already active
            // adds its duration to what remains.
            skillEffectDuration.Update(skillEffect.PropsSkillDefine);
            return skillEffectDuration;
        }

        public bool RemoveSkillEffectDuration(int userId, PropsSkillType skillType)
        {
            if (!_skillEffectDurations.TryGetValue(userId, out var skillEffectDurations))
            {
                return false;
            }

            if (!skillEffectDurations.TryGetValue(skillType, out var skillEffectDuration))
            {
                return false;
            }
            // Removes the entry before raising the event and destroying the tracker; the emptied
            // per-user dictionary stays in place until UnInit.
            skillEffectDurations.Remove(skillType);
            OnRemoveSkillEffectDuration?.Invoke(this, userId, skillEffectDuration);
            skillEffectDuration.Destroy();
            
            return true;
        }
    }
}
