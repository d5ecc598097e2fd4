/*
 * Fires a skill at another player. Fire sends the target user id, and OnFire raises OnFireEvent
 * with the caster as the source and the given playerId as the target.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills {
  // ReSharper disable once InconsistentNaming
  public class MengYanSkill : BasePropsSkill, ISkillFireToPlayer, ISkillOnFireToPlayer
  {
      public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

      /// <summary>
      /// Returns 0 when the request is sent, otherwise ErrorCode.NotConnected.
      /// </summary>
      public int Fire(int targetPlayerId)
      {
          var req = new FireSkillToPlayerReqMsg
          {
              SkillEntityId = this.SkillData.EntityId, TargetUserId = targetPlayerId,
          };
          if (!Singleton<NetClientServiceManager>.Instance.Send(ref req))
          {
              return ErrorCode.NotConnected;
          }

          return 0;
      }

      public void OnFire(int playerId, List<long> cells)
      {
          this.OnFireEvent?.Invoke(this, this.SkillData.UserId, playerId, cells);
      }

  }
}
