/*
 * A pooled tide that repeatedly covers and uncovers a fixed set of grid points. DoInit fills the
 * point collections from the tide data and creates a timer ticking at FLowInterval. StartRun
 * activates it. Each tick alternates between overlaying and backing out Tide terrain on the grid
 * over all the points. Destroy returns the object to the pool, where DoDestroy unhooks and
 * destroys the timer and returns the pooled collections.
 */
using Common;
using Models.Interface;
using System.Collections.Generic;

namespace Models
{
    [Poolable]
    public class Tide : Models.Interface.ITide
    {
        private ILineGrid _lineGrid = null;
        private List<LinePoint> _points = null;
        private HashSet<LinePoint> _pointsHashSet = null;
        private ITimer _timer;
        private bool _tideRisen = false;
        
        /// <summary>
        /// Instances come from the ObjectPool rather than new, with tideData and grid passed to the
        /// rent call; DoInit, marked PoolableInit, takes those same two arguments.
        /// </summary>
        public static ITide Create(ITideData tideData, ILineGrid grid)
        {
            return Singleton<ObjectPool>.Instance.Rent<Tide, ITideData, ILineGrid>(tideData, grid);
        }

        public void StartRun()
        {
            // Resetting the flag makes the first tick after a start raise the tide.
            _tideRisen = false;
            _timer.Active = true;
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }

        /// <summary>
        /// Checks the list, so each lookup scans every point.
        /// </summary>
        public bool InTide(in LinePoint point)
        {
            return _points.Contains(point);
        }

        [PoolableInit]
        public void DoInit(ITideData tideData, ILineGrid grid)
        {
            _lineGrid = grid;
            _pointsHashSet = HashSetPool<LinePoint>.Instance.Rent();
            // Pooled collections are cleared before use because they may come back holding earlier
            // contents.
            _pointsHashSet.Clear();
            _points = ListPool<LinePoint>.Instance.Rent();
            _points.Clear();
            foreach (var point in tideData.Points)
            {
                _points.Add(point);
                _pointsHashSet.Add(point);
            }
            _timer = TimerFactory.Instance.Create(TimerType.Unity);
            _timer.OnTick += OnTick;
            _timer.Interval = tideData.FLowInterval;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            // The handler is removed before the timer is destroyed so the timer holds no reference
            // to this pooled object.
            _timer.OnTick -= OnTick;
            _timer.Destroy();
            _timer = null;
            _points.Clear();
            ListPool<LinePoint>.Instance.Return(_points);
            _pointsHashSet.Clear();
            HashSetPool<LinePoint>.Instance.Return(_pointsHashSet);
        }

        /// <summary>
        /// Starting from false, tick 1 overlays, tick 2 backs out, tick 3 overlays again, so the
        /// tide is up every other interval.
        /// </summary>
        private void OnTick(ITimer timer)
        {
            if (_tideRisen)
            {
                _lineGrid.BatchBackoutTerrain(_points, Terrain.Tide);
            }
            else
            {
                _lineGrid.BatchOverlayTerrain(_points, Terrain.Tide);
            }
            _tideRisen = !_tideRisen;
        }
    }
}
