/*
 * Player-targeted skill: Fire sends a request naming the target user. OnFire raises OnFireEvent
 * with the skill user as source and the given player as target, so listeners can tell the two
 * apart.
 */
using System;
using System.Collections.Generic;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills
{
    public class DongJieSkill : BasePropsSkill, ISkillFireToPlayer, ISkillOnFireToPlayer
    {
        public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

        public int Fire(int targetPlayerId)
        {
            FireSkillToPlayerReqMsg msg = new FireSkillToPlayerReqMsg()
            {
                SkillEntityId = SkillData.EntityId,
                TargetUserId = targetPlayerId,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        public void OnFire(int playerId, List<long> cells)
        {
            // Unlike the untargeted skills, the second id here is the affected player, not the
            // user.
            OnFireEvent?.Invoke(this, SkillData.UserId, playerId, cells);
        }
    }
}
