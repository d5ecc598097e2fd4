/*
 * Applies server grid notifications (single and batch cell swaps, cell destruction, terrain
 * overlay and backout) to grids registered by Id. When the client config enables advance
 * presentation and the message's grid id equals the front-buffer grid's id, the same change is
 * replayed on that front grid after the registered one. Init creates the map and registers the
 * five handlers, and UnInit unregisters them and clears the map. Messages for unregistered grid
 * ids are dropped.
 */
using System.Collections.Generic;
using Common;
using Models;
using Models.Interface;
using Models.Msgs;
using Network;

namespace AppCore.Utility
{
    public class LineGridSynchronizer
    {
        private Dictionary<long, ILineGrid> _lineGrids;//执行性格子
        /// <summary>
        /// While advance presentation is enabled, its Id is read by every handler whose grid is
        /// registered, so it must be set before such messages arrive.
        /// </summary>
        private ILineGrid _GridFrontBuff;//呈现性格子

        public void SetFrontBuffGrid(ILineGrid GridFrontBuff)
        {
            _GridFrontBuff = GridFrontBuff;
        }

        /// <summary>
        /// The map is created only once, so calling Init again keeps the registered grids. Init
        /// must run before AddLineGrid, which uses the map.
        /// </summary>
        public void Init()
        {
            if (_lineGrids == null)
            {
                _lineGrids = new Dictionary<long, ILineGrid>();
            }
            NetClientServiceManager.Instance.RegisterHandler<NotifyGridCellPosExchangeMsg>(HandleNotifyGridCellPosExchangeMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyGridBatchCellPosExchangeMsg>(HandleNotifyGridBatchCellPosExchangeMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyGridCellDestroyedMsg>(HandleNotifyGridCellDestroyedMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyOverlayGridCellTerrainMsg>(HandleNotifyOverlayGridCellTerrainMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyBackoutGridCellTerrainMsg>(HandleNotifyBackoutGridCellTerrainMsg);
        }

        public void UnInit()
        {
            NetClientServiceManager.Instance.UnregisterHandler<NotifyGridCellPosExchangeMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyGridBatchCellPosExchangeMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyGridCellDestroyedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyOverlayGridCellTerrainMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyBackoutGridCellTerrainMsg>();
            // The map is emptied but kept, and the front grid stays set.
            _lineGrids.Clear();
        }

        /// <summary>
        /// A second grid with an Id already present is ignored; the first one stays.
        /// </summary>
        public void AddLineGrid(ILineGrid lineGrid)
        {
            if (_lineGrids.ContainsKey(lineGrid.Id))
            {
                return;
            }
            _lineGrids.Add(lineGrid.Id, lineGrid);
        }

        /// <summary>
        /// An Id not present leaves the map unchanged.
        /// </summary>
        public void RemoveLineGrid(ILineGrid lineGrid)
        {
            if (_lineGrids.ContainsKey(lineGrid.Id))
            {
                _lineGrids.Remove(lineGrid.Id);
            }
        }

        private void HandleNotifyGridCellPosExchangeMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyGridCellPosExchangeMsg>();
            if (_lineGrids.TryGetValue(msg.LineGridId, out var lineGrid)) 
            {
                // The registered grid is updated first, then the front grid if the conditions
                // hold.
                lineGrid.ExchangePosition(msg.Exchange, false);
                // The config flag and the id match are both needed; with the flag off, only the
                // registered grid changes.
                if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent && msg.LineGridId == _GridFrontBuff.Id)
                {
                    _GridFrontBuff.ExchangePosition(msg.Exchange, false);
                }
            }
        }

        private void HandleNotifyGridBatchCellPosExchangeMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyGridBatchCellPosExchangeMsg>();
            if (_lineGrids.TryGetValue(msg.LineGridId, out var lineGrid))
            {
                // Batch swaps pass true for the second argument, where single swaps pass false.
                lineGrid.BatchExchangePosition(msg.BatchExchange, true);
                if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent && msg.LineGridId == _GridFrontBuff.Id)
                {
                    _GridFrontBuff.BatchExchangePosition(msg.BatchExchange, true);
                }
            }
        }

        private void HandleNotifyGridCellDestroyedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyGridCellDestroyedMsg>();
            if (_lineGrids.TryGetValue(msg.LineGridId, out var lineGrid))
            {
                // The cell is looked up once in the registered grid, and that same cell object is
                // passed to the front grid.
                var lineCell = lineGrid.GetCell(msg.CellId);
                lineGrid.NotifyCellDestroyed(lineCell);
                if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent && msg.LineGridId == _GridFrontBuff.Id)
                {
                    _GridFrontBuff.NotifyCellDestroyed(lineCell);
                }
            }
        }

        private void HandleNotifyOverlayGridCellTerrainMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyOverlayGridCellTerrainMsg>();
            if (_lineGrids.TryGetValue(msg.LineGridId, out var lineGrid))
            {
                // The same points and terrain go to both grids.
                lineGrid.BatchOverlayTerrain(msg.Points, msg.Terrain);
                if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent && msg.LineGridId == _GridFrontBuff.Id)
                {
                    _GridFrontBuff.BatchOverlayTerrain(msg.Points, msg.Terrain);
                }
            }
        }

        private void HandleNotifyBackoutGridCellTerrainMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyBackoutGridCellTerrainMsg>();
            if (_lineGrids.TryGetValue(msg.LineGridId, out var lineGrid))
            {
                // Backout mirrors overlay, with the same points and terrain on both grids.
                lineGrid.BatchBackoutTerrain(msg.Points, msg.Terrain);
                if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent && msg.LineGridId == _GridFrontBuff.Id)
                {
                    _GridFrontBuff.BatchBackoutTerrain(msg.Points, msg.Terrain);
                }
            }
        }

    }
}
