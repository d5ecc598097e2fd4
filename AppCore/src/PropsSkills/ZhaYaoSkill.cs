/*
 * Fires a skill at a single cell. Fire sends the cell id with this.Id as the skill entity id and
 * returns 0 or ErrorCode.NotConnected. OnFire forwards the cell ids through OnFireEvent with the
 * caster as both source and target.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills
{
public class ZhaYaoSkill : BasePropsSkill, ISkillFireToCell, ISkillOnFireToCell
{
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;
    public int Fire(in long cellId)
    {
        var req = new FireSkillToCellReqMsg
        {
            CellId = cellId, SkillEntityId = this.Id,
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
