/*
 * Contract for a playable cell grid that adds behavior on top of the row and column view of
 * ILineGridData and enumerates its cells as ILineCell. It raises events for cell birth and
 * destruction, single and batch position exchanges, connections and terrain changes, and exposes
 * lookups, exchanges, terrain overlays, connection, reshuffles, stalemate checks and random cell
 * selection. The random selection methods take caller-supplied lists and counts.
 */
using System;
using System.Collections.Generic;
using Models.Msgs;

namespace Models.Interface
{
    public interface ILineGrid : ILineGridData, IEnumerable<ILineCell>
    {
        #region 事件

        event Action<ILineGrid, ILineCell> OnCellBorn;
        event Action<ILineGrid, ILineCell> OnCellDestroyed;
        event Action<ILineGrid, ILineCell> OnAfterCellDestroyed;

        /// <summary>
        /// Single exchanges and batch exchanges each have a before and an after event; batch events
        /// receive the whole list in one call.
        /// </summary>
        event Action<ILineGrid, LineCellPositionExchangeInfo> OnBeforeCellExchangePos;
        event Action<ILineGrid, LineCellPositionExchangeInfo> OnCellExchangePos;

        event Action<ILineGrid, List<LineCellPositionExchangeInfo>> OnBeforeCellsExchangePos;

        event Action<ILineGrid, List<LineCellPositionExchangeInfo>> OnCellsExchangePos;
        
        event Action<ILineGrid, int> OnDestroyableCellCountChanged;
        /// <summary>
        /// The int argument occupies the same position as the operator id that ConnectLineCells
        /// takes.
        /// </summary>
        event Action<ILineGrid, int, ILineCell, ILineCell> OnConnectCells;
        /// <summary>
        /// Overlay and backout events pass the affected points and the Terrain value, matching the
        /// BatchOverlayTerrain and BatchBackoutTerrain parameters.
        /// </summary>
        event Action<ILineGrid, List<LinePoint>, Terrain> OnTerrainOverlay;
        event Action<ILineGrid, List<LinePoint>, Terrain> OnTerrainBackout;

        #endregion 事件

        /// <summary>
        ///     Id
        /// </summary>
        long Id { get; }

        /// <summary>
        ///     可消除方格数量
        /// </summary>
        int DestroyableCellsCount { get; }

        int DestroyableCellsMaxCount { get; set; }

        int DestroyedCellsCount { get; set; }
        int GridSize { get; }
        /// <summary>
        /// Cells can be looked up three ways: by row and column, by LinePoint, or by cell id.
        /// </summary>
        ILineCell GetCell(int row, int col);
        ILineCell GetCell(LinePoint point);
        ILineCell GetCell(long id);
        ILineGrid Clone();
        /// <summary>
        /// Omitting notNotify uses false; this flag is phrased negatively, while
        /// BatchExchangePosition's notifyChangePos defaults to true.
        /// </summary>
        bool ExchangePosition(LineCellPositionExchangeInfo exchangeInfo, bool notNotify = false);

        void BatchExchangePosition(List<LineCellPositionExchangeInfo> exchangeInfos, bool notifyChangePos = true);

        void BatchOverlayTerrain(List<LinePoint> posList, Terrain terrain);

        void BatchBackoutTerrain(List<LinePoint> posList, Terrain terrain);

        bool ConnectLineCells(int operatorId, ILineCell startCell, ILineCell endCell);

        /// <summary>
        ///     探测是否有可以消除的
        ///     如果有那么尝试下落
        ///     如果没有那么重排
        /// </summary>
        /// <param name="pair"></param>
        /// <param name="pairs"></param>
        /// <returns></returns>
        bool DetectConnectCellPair(int pair = 1, List<LineCellPair> pairs = null);

        /// <summary>
        ///     PVP下的重排
        /// </summary>
        /// <returns></returns>
        bool ChongLiePVP();

        /// <summary>
        ///     PVE下的重排
        /// </summary>
        /// <param name="lineGridAtStart"></param>
        /// <returns></returns>
        bool ChongLiePVE(ILineGrid lineGridAtStart);

        /// <summary>
        ///     是否僵局
        /// </summary>
        /// <returns></returns>
        bool IsStalemate();

        bool RandomEmptyCells(List<ILineCell> lineCells, int count);

        /// <summary>
        ///     随机一个可被消除的方块
        /// </summary>
        /// <returns></returns>
        ILineCell RandomDestroyableCell();

        /// <summary>
        /// center is passed read-only by reference, and C# requires the method to assign lineCell
        /// on every return path.
        /// </summary>
        bool RandomNearEmptyCell(in LinePoint center, out ILineCell lineCell);

        bool RandomExchangeableDestroyableCells(List<ILineCell> lineCells, int count, ILineCell exclude);

        bool RandomPair(int pair, List<LineCellPair> pairs);

        /// <summary>
        ///     随机一对可以消除的方格
        /// </summary>
        /// <param name="targetCell"></param>
        /// <param name="pairs"></param>
        /// <param name="pairCount"></param>
        /// <returns></returns>
        bool RandomTargetDestroyableCellPair(in ILineCell targetCell, List<LineCellPair> pairs, int pairCount = 1);

        void Destroy();
        void NotifyCellDestroyed(ILineCell cell);
        /// <summary>
        /// Parameters match ILineCell's OnStateChanged event, so this method can be subscribed to
        /// that event directly.
        /// </summary>
        void OnCellStateChanged(ILineCell cell, LineCellState oldState, LineCellState newState);
    }
}
