/*
 * MessagePack record of a skill firing: attacker id, target id and skill name string.
 */
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct FireSkillRecord
    {
        [Key(0)] public int Attacker;
        [Key(1)] public int Target;
        [Key(2)] public string SkillName;
    }
}
