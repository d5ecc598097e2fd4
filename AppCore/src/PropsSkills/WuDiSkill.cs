/*
 * Fires a skill that needs no target. Fire sends only the skill entity id and returns 0 or
 * ErrorCode.NotConnected. OnFire forwards the cell ids through OnFireEvent with the caster as both
 * source and target.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills
{
// ReSharper disable once InconsistentNaming
public class WuDiSkill : BasePropsSkill, ISkillFire, ISkillOnFire
{
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;
    public int Fire()
    {
        var req = new FireSkillReqMsg
        {
            SkillEntityId = this.SkillData.EntityId,
        };
        if (!Singleton<NetClientServiceManager>.Instance.Send(ref req))
        {
            return ErrorCode.NotConnected;
        }

        return 0;
    }

    public void OnFire(List<long> cells)
    {
        this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
    }
}
}
