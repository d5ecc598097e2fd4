/*
 * Skill that strikes pairs of cells. Fire asks the user's line grid to pick Define.CellPairCount
 * random destroyable cell pairs from the chosen cell and sends their start and end ids. OnFire
 * rebuilds CellPairs from the returned flat id list before raising OnFireEvent, so listeners can
 * read the pairs.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppCore.PropsSkills
{

    public class JingQueDaJiSkill : BasePropsSkill, ISkillFireToCell, ISkillOnFireToCells
    {
        public override event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;

        public List<LineCellPair> CellPairs { get; } = new List<LineCellPair>();

        public int Fire(in long cellId)
        {
            var cell = LineGrid.GetCell(cellId);
            var pairCells = ListPool<LineCellPair>.Instance.Rent();
            // The rented list goes back to the pool in finally, on every return path.
            try
            {
                // Cleared so the grid fills it from empty, whatever the pool hands back.
                pairCells.Clear();
                if (LineGrid.RandomTargetDestroyableCellPair(ref cell, pairCells, Define.CellPairCount))
                {
                    // ToList copies the ids into the message's own list before the rented list is
                    // returned to the pool.
                    FireSkillToCellsReqMsg msg = new FireSkillToCellsReqMsg()
                    {
                        SkillEntityId = SkillData.EntityId,
                        CellsId = pairCells.Select(a => new EntityIdPair()
                        {
                            StartCellId = a.StartCell.Id,
                            EndCellId = a.EndCell.Id
                        }).ToList()
                    };
                    if (!NetClientServiceManager.Instance.Send(ref msg))
                    {
                        return (int)ErrorCode.NotConnected;
                    }
                    return (int)ErrorCode.Success;
                }
                else
                {
                    // Returned when the grid finds no suitable pairs; nothing is sent.
                    return (int)ErrorCode.RandomTargetCellPairFailed;
                }
            }
            finally
            {
                ListPool<LineCellPair>.Instance.Return(pairCells);
            }
        }

        public void OnFire(List<long> cells)
        {
            CellPairs.Clear();
            // Ids come as flat start/end pairs: [a, b, c, d] yields (a, b) and (c, d), and fewer
            // than two ids yields none.
            for (int i = 0; cells.Count > 1 && i < cells.Count;)
            {
                CellPairs.Add(new LineCellPair()
                {
                    StartCell = LineGrid.GetCell(cells[i++]),
                    EndCell = LineGrid.GetCell(cells[i++])
                });
            }
            OnFireEvent?.Invoke(this, SkillData.UserId, SkillData.UserId, cells);
        }
    }
}
