/*
 * Fires a skill at one connectable cell pair. Fire asks the grid to detect a single pair and sends
 * its ids. OnFire takes the first two ids it receives as the pair's start and end, stores their
 * grid points, and then raises OnFireEvent.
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
public class ZhaDanSkill : BasePropsSkill, ISkillFire, ISkillOnFireToCells
{
    public LinePoint StartPoint { get; private set; }
    public LinePoint EndPoint { get; private set; }
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

    public int Fire()
    {
        // Stays 15005 when no pair is detected. It becomes 9 if sending fails, or 0 once the
        // request is sent.
        int error = 15005;
        var cellPairs = ListPool<LineCellPair>.Instance.Rent();
        try
        {
            if (LineGrid.DetectConnectCellPair(1, cellPairs))
            {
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
                    error = 9;
                }
                else
                {
                    error = 0;
                }
            }
        }
        finally
        {
            // The pooled list goes back on every path before error is returned.
            ListPool<LineCellPair>.Instance.Return(cellPairs);
        }
        return error;
    }

    public void OnFire(List<long> cells)
    {
        // Needs at least two ids. The points are set before the event so that handlers can read
        // them.
        this.StartPoint = this.LineGrid.GetCell(cells[0]).LinePoint;
        this.EndPoint = this.LineGrid.GetCell(cells[1]).LinePoint;
        this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
    }
}
}
