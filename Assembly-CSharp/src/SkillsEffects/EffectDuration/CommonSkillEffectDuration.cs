/*
 * Tracks how long one skill effect lasts for one user. Update adds the skill's duration and
 * restarts a repeating timer, and each tick subtracts TICK. When the total reaches zero or below,
 * the tracker asks its EffectDurationManager to remove it, and the manager then calls Destroy to
 * unhook and free the timer. Init must run before Update or any tick.
 */
using Common;
using Models;
using Newtonsoft.Json.Linq;
using SkillEffects;
using PropsSkillType = SkillEffects.PropsSkillType;
using UnityEngine;

namespace SkillsEffects.EffectDuration
{
    public class CommonSkillEffectDuration : ISkillEffectDuration
    {
        public PropsSkillType PropsSkillType { get; private set; }
        public string Icon { get; private set; }

        private long _duration;
        private int _userId;
        private ITimer _countdownTimer;
        private EffectDurationManager _effectDurationManager;

        /// <summary>
        /// Serves as both the timer interval and the amount taken off _duration per tick, so both
        /// share one unit. Example: 250 remaining falls to 150, then 50, then -50, so removal
        /// happens on the third tick.
        /// </summary>
        private const int TICK = 100;


        public void Init(EffectDurationManager effectDurationManager, int userId, PropsSkillType propsSkillType, string icon)
        {
            _effectDurationManager = effectDurationManager;
            _userId = userId;
            PropsSkillType = propsSkillType;
            Icon = icon;
            _duration = 0;
            _countdownTimer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
            _countdownTimer.OnTick += OnTick;
            _countdownTimer.Interval = TICK;
        }

        public void Update(PropsSkillDefine propsSkillDefine)
        {
            // Adds rather than replaces, so applying the same skill again extends the remaining
            // time.
            _duration += propsSkillDefine.Duration;
            if (_duration > 0)
            {
                _countdownTimer.Restart();
            }
        }

        public long GetDuration()
        {
            return _duration;
        }

        public void Destroy()
        {
            _countdownTimer.OnTick -= OnTick;
            _countdownTimer.Destroy();
        }

        private void OnTick(ITimer timer)
        {
            _duration -= TICK;
            if (_duration <= 0)
            {
                _effectDurationManager.RemoveSkillEffectDuration(_userId, PropsSkillType);
            }
        }
    }
}
