/*
 * Props skill kinds; Undefined at zero, then Initiative and Passive.
 */
namespace Models
{
    public enum PropsSkillType
    {
        Undefined,
        Initiative,
        Passive
    }
}
