/*
 * Fires a skill at one connectable cell pair and computes a path for it. Fire detects a single
 * pair and sends its ids. OnFire takes the first two ids as the start and end points. Only when
 * the caster has a fight context and LinkChecker finds a path does it copy the corners into
 * Corners and raise OnFireEvent.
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
public class ZhiNanZhenSkill : BasePropsSkill, ISkillFire, ISkillOnFireToCells
{
    public List<LinePoint> Corners { get; set; } = new List<LinePoint>();
    public LinePoint StartPoint { get; private set; }
    public LinePoint EndPoint { get; private set; }
    public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;
    public int Fire()
    {
        // Stays 15005 unless a pair is detected. After that it becomes 9 on a failed send or 0 on
        // success.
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
            // The pooled pairs go back on every path before error is returned. The request keeps
            // its own id list built by ToList.
            ListPool<LineCellPair>.Instance.Return(cellPairs);
        }
        return error;
    }

    public void OnFire(List<long> cells)
    {
        // Cleared first, so a failed check leaves Corners empty while StartPoint and EndPoint hold
        // the new pair. Needs at least two ids in cells.
        this.Corners.Clear();
        this.StartPoint = this.LineGrid.GetCell(cells[0]).LinePoint;
        this.EndPoint = this.LineGrid.GetCell(cells[1]).LinePoint;
        var corners = ListPool<LinePoint>.Instance.Rent();
        try
        {
            corners.Clear();
            // Without a fight context for the caster, no path is checked and OnFireEvent is not
            // raised.
            if (this.FightController.Contexts.TryGetValue(this.SkillData.UserId, out var fightContext))
            {
                if (LinkChecker.Check(LineGrid, StartPoint, EndPoint, corners, 3))
                {
                    foreach (var corner in corners)
                    {
                        this.Corners.Add(corner);
                    }

                    // Raised only after Corners is filled, so handlers see the full path.
                    this.OnFireEvent?.Invoke(this, this.SkillData.UserId, this.SkillData.UserId, cells);
                }
            }
        }
        finally
        {
            ListPool<LinePoint>.Instance.Return(corners);
        }
    }
}
}
