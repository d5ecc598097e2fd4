/*
 * Manages the river and tide terrain on a line grid for one level. Init stores the terrain data,
 * AddTerrainOnGrid builds rivers and a tide from it when that data has them, StartRun sets them
 * going, and Uninit destroys them and returns the pooled list. During play, cell swaps recompute
 * each moved cell's River and Tide flags from its new position, and the overlay and backout
 * handlers set or clear ForbidChosen on cells the tide covers. Rivers make a cell penetrable,
 * while the tide blocks selection.
 */
using Common;
using Models.Interface;
using System.Collections.Generic;
using Models.Msgs;

namespace Models
{
    public class TerrainContrller
    {
        /// <summary>
        /// The source of river and tide data; it may implement either interface, both or neither.
        /// </summary>
        private ITerrainData _terrainData;
        /// <summary>
        /// Rented from ListPool in AddTerrainOnGrid and stays null when there are no rivers.
        /// </summary>
        private List<IRiver> _rivers = null;
        /// <summary>
        /// Null when the terrain data has no tide points.
        /// </summary>
        private ITide _tide = null;

        public void Init(ITerrainData terrainData)
        {
            _terrainData = terrainData;
        }

        /// <summary>
        /// Releases the rivers and then the tide; both fields are reset to null, so the state
        /// matches a grid that had no terrain.
        /// </summary>
        public void Uninit()
        {
            if (_rivers != null)
            {
                foreach (var river in _rivers)
                {
                    river.Destroy();
                }
                ListPool<IRiver>.Instance.Return(_rivers);
                _rivers = null;
            }
            if (_tide != null)
            {
                _tide.Destroy();
                _tide = null;
            }
        }

        /// <summary>
        /// Requires Init first. Rivers are created only when the data has at least one river, and
        /// the tide only when it has at least one point.
        /// </summary>
        public void AddTerrainOnGrid(ILineGrid lineGrid)
        {
            IRiversData iRivers = _terrainData as IRiversData;
            if (iRivers != null && iRivers.RiversData.Length > 0)
            {
                _rivers = ListPool<IRiver>.Instance.Rent();
                // A rented list may still hold old entries, so it is cleared before filling.
                _rivers.Clear();
                foreach (var riverData in iRivers.RiversData)
                {
                    IRiver river = River.Create(riverData, lineGrid);
                    _rivers.Add(river);
                }
            }
            ITidesData iTides = _terrainData as ITidesData;
            if (iTides != null && iTides.TideData.Points.Length > 0)
            {
                _tide = Tide.Create(iTides.TideData, lineGrid);
            }
        }

        public void StartRun()
        {
            if (_rivers != null)
            {
                foreach (var river in _rivers)
                {
                    river.StartFlow();
                }
            }
            if (_tide != null)
            {
                _tide.StartRun();
            }
        }

        /// <summary>
        /// A swap moves two cells, so both positions are rechecked for river and tide membership.
        /// </summary>
        public void OnCellExchangePos(ILineGrid lineGrid, LineCellPositionExchangeInfo exchangeInfo)
        {
            UpdateCellInRiverState(lineGrid, exchangeInfo.Point1);
            UpdateCellInRiverState(lineGrid, exchangeInfo.Point2);
            UpdateCellInTideState(lineGrid, exchangeInfo.Point1);
            UpdateCellInTideState(lineGrid, exchangeInfo.Point2);
        }

        public void OnCellsExchangePos(ILineGrid lineGrid, List<LineCellPositionExchangeInfo> exchangeInfos)
        {
            foreach (var exchangeInfo in exchangeInfos)
            {
                OnCellExchangePos(lineGrid, exchangeInfo);
            }
        }

        /// <summary>
        /// Only when the Tide bit is in terrain are cells made unselectable; any other terrain
        /// leaves them alone. Points with no cell are skipped.
        /// </summary>
        public void OnTerrainOverlay(ILineGrid lineGrid, List<LinePoint> points, Terrain terrain)
        {
            foreach (var point in points)
            {
                var lineCell = lineGrid.GetCell(point);
                if (lineCell != null && (terrain & Terrain.Tide) != 0)
                {
                    lineCell.ForbidChosen = true;
                }
            }
        }

        /// <summary>
        /// Reverse of the overlay: with the Tide bit set, the listed cells become selectable again.
        /// </summary>
        public void OnTerrainBackout(ILineGrid lineGrid, List<LinePoint> points, Terrain terrain)
        {
            foreach (var point in points)
            {
                var lineCell = lineGrid.GetCell(point);
                if (lineCell != null  && (terrain & Terrain.Tide) != 0)
                {
                    lineCell.ForbidChosen = false;
                }
            }
        }

        /// <summary>
        /// Returns the first river that contains the point; callers guarantee _rivers is not null.
        /// </summary>
        private bool InRiver(in LinePoint point, out IRiver river)
        {
            foreach (var r in _rivers)
            {
                if (r.InRiver(point))
                {
                    river = r;
                    return true;
                }
            }
            river = null;
            return false;
        }
        /// <summary>
        /// Requires _tide to be set, which UpdateCellInTideState checks first.
        /// </summary>
        private bool InTide(in LinePoint point, out ITide tide)
        {
            if (_tide.InTide(point))
            {
                tide = _tide;
                return true;
            }
            tide = null;
            return false;
        }

        /// <summary>
        /// Sets or clears the River flag and CanPenetrate together from where the point now lies; a
        /// no-op when the level has no rivers.
        /// </summary>
        private void UpdateCellInRiverState(ILineGrid lineGrid, in LinePoint point)
        {
            if (_rivers == null)
                return;
            var lineCell = lineGrid.GetCell(point);
            IRiver river;
            if (InRiver(point, out river))
            {
                lineCell.Terrain |= Terrain.River;
                lineCell.CanPenetrate = true;
            }
            else
            {
                lineCell.Terrain &= ~Terrain.River;
                lineCell.CanPenetrate = false;
            }
        }
        /// <summary>
        /// Keeps the Tide flag and ForbidChosen in step for the point; skipped when there is no
        /// tide.
        /// </summary>
        private void UpdateCellInTideState(ILineGrid lineGrid, in LinePoint point)
        {
            if (_tide == null)
                return;
            var lineCell = lineGrid.GetCell(point);
            ITide tide;
            if (InTide(point, out tide))
            {
                lineCell.Terrain |= Terrain.Tide;
                lineCell.ForbidChosen = true;
            }
            else
            {
                lineCell.Terrain &= ~Terrain.Tide;
                lineCell.ForbidChosen = false;
            }
        }
    }
}
