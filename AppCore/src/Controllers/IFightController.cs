/*
 * Contract for a match controller: callers start and stop it, report ready and standby, quit, and
 * connect two line cells, while events push state, timing, connection, skill and completion
 * updates to listeners. Each event passes the controller first, so one handler can serve several
 * controllers. Command methods other than Start and Stop return an int.
 */
using System;
using System.Collections.Generic;
using AppCore.PropsSkills;
using Models;
using Models.Interface;
using Models.Msgs;

namespace AppCore.Controllers
{
    public interface IFightController
    {
        event Action<IFightController> OnReady;
        event Action<IFightController, int> OnQuit;
        event Action<IFightController, int, int> OnNotifyStateChanged;
        event Action<IFightController, long> OnNotifyStateDurationChanged;
        event Action<IFightController, int> OnConnectLineCell;
        /// <summary>
        /// Carries two ints, the connecting path as line points, and the start and end cells.
        /// </summary>
        event Action<IFightController, int, int, List<LinePoint>, ILineCell, ILineCell> OnNotifyConnectLineCell;
        event Action<IFightController, int, BasePropsSkill> OnFirePropsSkillRsp;
        event Action<IFightController> OnNotifyNoAnyCellCanConnect;
        event Action<IFightController, BasePropsSkill> OnNotifySkillAdded;
        event Action<IFightController, BasePropsSkill> OnNotifySkillRemoved;
        event Action<IFightController, BasePropsSkill, IFightContext, IFightContext> OnNotifyFireSkill;
        event Action<IFightController, IFightContext> OnPlayerCompleteBattle;
        event Action<IFightController, NotifyLineCellsDestroyedMsg> OnNotifyLineCellsDestroyed;

        Map Map { get; }
        int StateId { get; }
        long RemainingTime { get; }
        /// <summary>
        /// Contexts are keyed by int, looked up by key rather than ordered.
        /// </summary>
        Dictionary<int, IFightContext> Contexts { get; }
        /// <summary>
        /// SortedList keeps grids in ascending int key order, so enumeration order is stable.
        /// </summary>
        SortedList<int, IClientSyncLineGrid> LineGrids { get; }
        /// <summary>
        /// Skills are keyed by long and enumerate in ascending key order.
        /// </summary>
        SortedList<long, BasePropsSkill> Skills { get; }
        IFightContext MyContext { get; }
        ILineGrid MyLineGridFrontBuff { get; }
        ILineGrid MyLineGrid { get; }
        SortedList<long, BasePropsSkill> MyPropsSkills { get; }
        FightResult Result { get; }
        List<DropResult> Awards { get; }
        LineGridFileDefine LineGridFileDefine { get; }
        long SeriousBattleStateDuration { get; }
        /// <summary>
        /// FirstCompletedBattlePlayer is exposed separately from the full list of completed
        /// players.
        /// </summary>
        List<IFightContext> CompletedBattlePlayers { get; }
        IFightContext FirstCompletedBattlePlayer { get; }

        void Start();
        void Stop();
        int ReportReady();
        int ReportStandby();
        int Quit();
        /// <summary>
        /// Takes the start cell then the end cell, matching the pair of cells passed to
        /// OnNotifyConnectLineCell.
        /// </summary>
        int ConnectLineCell(ILineCell startCell, ILineCell endCell);
    }
}
