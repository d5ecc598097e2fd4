/*
 * Fight-wide data: current state id, remaining time, grid name, grids keyed by int, and every
 * participant's fight context.
 */
using System.Collections.Generic;

namespace Models.Interface
{
    public interface IFightSyncData
    {
        int StateId { get; set; }

        long RemainingTime { get; set; }

        long SeriousBattleStateDuration { get; }

        string LineGridName { get; set; }
        SortedList<int, LineGrid> LineGrids { get; set; }
        List<IFightContext> FightContexts { get; }
    }
}
