/*
 * Two achievement kinds, Parent and Child; Parent is the zero default.
 */
namespace Models
{
    public enum AchievementType
    {
        Parent,
        Child
    }
}
