/*
 * Last stand skill categories; Undefined at zero, then Attack and Assist.
 */
namespace Models
{
    public enum LastStandSkillCategory
    {
        Undefined,
        Attack,
        Assist
    }
}
