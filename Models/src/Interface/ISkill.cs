/*
 * A props skill instance: id, define, owner user id and status; CanFire and CheckFireTargetPlayer
 * return int codes.
 */
namespace Models.Interface
{
    public interface ISkill
    {
        long Id { get; }
        PropsSkillDefine Define { get; }
        int UserId { get; }
        PropsSkillStatus SkillData { get; }
        int CanFire();
        int CheckFireTargetPlayer(int attackerUId, int targetUId);
        void AfterFired();
        void Destroy();
    }
}
