using System;

namespace Models
{
    /// <summary>
    /// Skill target flags; All is 7, combining Self, SameUnion and NotSameUnion.
    /// </summary>
    [Flags]
    public enum PropsSkillCategory
    {
        Self = 1,
        SameUnion = 2,
        NotSameUnion = 4,
        All = 7
    }
}
