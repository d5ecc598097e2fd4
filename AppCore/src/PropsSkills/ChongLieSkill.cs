/*
 * Untargeted skill: Fire sends a fire request with the skill's entity id, and OnFire raises
 * OnFireEvent with the user as both source and target, plus the affected cells.
 */
using System;
using System.Collections.Generic;
using Models;
using Models.Msgs;
using Network;
namespace AppCore.PropsSkills
{
    public class ChongLieSkill : BasePropsSkill, ISkillFire, ISkillOnFire
    {
        public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

        public int Fire()
        {
            FireSkillReqMsg msg = new FireSkillReqMsg()
            {
                SkillEntityId = SkillData.EntityId,
            };
            // Success only means Send returned true; the outcome arrives later through OnFire.
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        public void OnFire(List<long> cells)
        {
            OnFireEvent?.Invoke(this, SkillData.UserId, SkillData.UserId, cells);
        }
    }
}
