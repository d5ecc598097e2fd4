/*
 * Sends a skill request for pairs of cells, then rebuilds those pairs from the ids it is later
 * given. Fire picks a random destroyable start cell and has the grid fill a pooled list of pairs
 * from it. It then sends the start and end ids of each pair. OnFire turns a flat id list back into
 * CellPairs before raising OnFireEvent.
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
public class KongJianTunShiSkill : BasePropsSkill, ISkillFire, ISkillOnFireToCells
{
    /// <summary>
    /// Filled only by OnFire. Fire keeps its own pairs in a pooled list and never stores them here.
    /// </summary>
    public List<LineCellPair> CellPairs { get; } = new List<LineCellPair>();

    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

    /// <summary>
    /// Returns 0 once the request is sent, 15019 when the grid has no destroyable cell, 15010 when
    /// no pairs could be built from it, or ErrorCode.NotConnected when the send fails.
    /// </summary>
    public int Fire()
    {
        var cellPairs = ListPool<LineCellPair>.Instance.Rent();
        try
        {
            var startCell = LineGrid.RandomDestroyableCell();
            if (startCell == null)
            {
                return 15019;
            }

            if (!LineGrid.RandomTargetDestroyableCellPair(ref startCell, cellPairs, Define.CellPairCount))
            {
                return 15010; // 技能使用错误：空间吞噬技能使用错误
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
            // Runs on every exit, including the early error returns. The request holds its own id
            // list made by ToList, so returning the pairs here does not affect it.
            ListPool<LineCellPair>.Instance.Return(cellPairs);
        }
    }

    public void OnFire(List<long> cells)
    {
        this.CellPairs.Clear();
        var index = 0;
        // Ids are read two at a time as start and end: [a, b, c, d] gives (a, b) and (c, d). Fewer
        // than two ids leaves CellPairs empty.
        while (cells.Count > 1 && index < cells.Count)
        {
            this.CellPairs.Add(new LineCellPair
            {
                StartCell = this.LineGrid.GetCell(cells[index++]),
                EndCell = this.LineGrid.GetCell(cells[index++]),
            });
        }

        // The caster is passed as both the source and the target user.
        this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
    }
}
}
