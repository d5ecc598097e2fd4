/*
 * Marks a skill exposing an event for repeated firing, passing the skill.
 */
using System;

namespace AppCore.PropsSkills
{
    public interface IDurativeSkill
    {
        event Action<BasePropsSkill> OnFireRepeatEvent;
    }
}
