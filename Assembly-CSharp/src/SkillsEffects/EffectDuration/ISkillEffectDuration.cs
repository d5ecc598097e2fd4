/*
 * Declares a timed skill effect for one user: Init binds it to the manager, user, skill type and
 * icon; Update takes a skill definition; GetDuration returns a long; Destroy ends it.
 */
using SkillEffects;

namespace SkillsEffects.EffectDuration
{
    public interface ISkillEffectDuration
    {
        PropsSkillType PropsSkillType { get; }
        string Icon { get; }
        void Init(EffectDurationManager effectDurationManager, int userId, PropsSkillType propsSkillType, string icon);
        void Update(Models.PropsSkillDefine propsSkillDefine);
        long GetDuration();
        void Destroy();
    }
}
