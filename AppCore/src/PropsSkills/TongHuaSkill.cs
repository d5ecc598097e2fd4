/*
 * Sends a skill request for randomly chosen cell pairs. Fire asks the grid for
 * Define.CellPairCount random pairs in a pooled list and sends their start and end ids. OnFire
 * forwards the cell ids it receives through OnFireEvent, with the caster as both source and
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore.PropsSkills
{
// ReSharper disable once InconsistentNaming
public class TongHuaSkill : BasePropsSkill, ISkillFire, ISkillOnFireToCells
{
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

    public int Fire()
    {
        var cellPairs = ListPool<LineCellPair>.Instance.Rent();
        try
        {
            // When the grid cannot supply the pairs, Fire returns 15005 without sending anything.
            if (!LineGrid.RandomPair(this.Define.CellPairCount, cellPairs))
            {
                return 15005; // "没有连线对，无法对关卡使用同化技能"
            }

            var req = new FireSkillToCellsReqMsg
            {
                SkillEntityId = this.SkillData.EntityId,
                CellsId = (
                    from cellPair in cellPairs
                    select new EntityIdPair
                    {
                        StartCellId = cellPair.StartCell.Id, EndCellId = cellPair.EndCell.Id,
                    }).ToList(),
            };

            if (!Singleton<NetClientServiceManager>.Instance.Send(ref req))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        finally
        {
            // Runs on every path. The request already holds its own id list from ToList, so
            // returning the pooled pairs does not affect it.
            ListPool<LineCellPair>.Instance.Return(cellPairs);
        }
    }

    public void OnFire(List<long> cells)
    {
        this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
    }
}
}
