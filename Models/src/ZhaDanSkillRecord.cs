/*
 * MessagePack record of a ZhaDan skill firing: target user, union, start and end points, combo
 * counts and operator id.
 */
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct ZhaDanSkillRecord
    {
        [Key(0)] public int TargetUserId;
        [Key(1)] public int Union;
        [Key(2)] public LinePoint StartPoint;
        [Key(3)] public LinePoint EndPoint;
        [Key(4)] public int Combo;
        [Key(5)] public int MaxCombo;
        [Key(6)] public int OperatorId;
    }
}
