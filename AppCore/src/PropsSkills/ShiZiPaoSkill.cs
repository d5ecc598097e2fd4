/*
 * Fires a skill at a single cell. Fire sends the cell id with this.Id as the skill entity id.
 * OnFire forwards the cell ids through OnFireEvent, naming the caster as both the source and the
 * target user.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills {
  // ReSharper disable once InconsistentNaming
  public class ShiZiPaoSkill : BasePropsSkill, ISkillFireToCell, ISkillOnFireToCell
  {
      public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

      /// <summary>
      /// Returns 0 once the request is sent, otherwise ErrorCode.NotConnected.
      /// </summary>
      public int Fire(in long cellId)
      {
          var req = new FireSkillToCellReqMsg
          {
              CellId = cellId,
              SkillEntityId = this.Id,
          };
          if (!Singleton<NetClientServiceManager>.Instance.Send(ref req))
          {
              return ErrorCode.NotConnected;
          }

          return 0;
      }

      public void OnFire(in long cellId, List<long> cells)
      {
          this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
      }
  }
}
