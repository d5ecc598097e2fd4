/*
 * Cell-targeted skill: Fire sends the chosen cell id in a request, and OnFire raises OnFireEvent
 * with the user as both source and target.
 */
using System;
using System.Collections.Generic;
using Models;
using Models.Msgs;
using Network;
namespace AppCore.PropsSkills
{
    public class ChuiZiSkill : BasePropsSkill, ISkillFireToCell, ISkillOnFireToCell
    {
        public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;


        public int Fire(in long cellId)
        {
            // The skill id sent is this entity's own Id.
            FireSkillToCellReqMsg msg = new FireSkillToCellReqMsg()
            {
                CellId = cellId,
                SkillEntityId = Id,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        /// <summary>
        /// The cell id is not forwarded; listeners get only the affected cells.
        /// </summary>
        public void OnFire(in long cellId, List<long> cells)
        {
            OnFireEvent?.Invoke(this, SkillData.UserId, SkillData.UserId, cells);
        }
    }
}
