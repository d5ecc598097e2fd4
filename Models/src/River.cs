/*
 * Models a pooled river laid over a line grid: it marks every path cell as river terrain and
 * penetrable, then on a timer exchanges cell positions pairwise along the path to make the
 * contents flow. Create rents an instance from the object pool with the path and grid, and Destroy
 * returns it; DoInit and DoDestroy are marked as the pool's init and destroy hooks. StartFlow
 * creates the timer only on its first call, and DoDestroy tears it down and gives the pooled list
 * and set back.
 */
using System.Collections.Generic;
using Common;
using Models.Interface;
using Models.Msgs;

namespace Models
{
	[Poolable]
	public class River : IRiver
	{
		private List<LineCellPositionExchangeInfo> _flowPath;
		private HashSet<LinePoint> _points;
		private ILineGrid _lineGrid;
		private ITimer _timer;
		private int flowInterval;

		public static IRiver Create(IRiverPath riverPath, ILineGrid grid)
		{
			return Singleton<ObjectPool>.Instance.Rent<River, IRiverPath, ILineGrid>(riverPath, grid);
		}

		public void Destroy()
		{
			Singleton<ObjectPool>.Instance.Return(this);
		}

		[PoolableInit]
		public void DoInit(IRiverPath riverPath, ILineGrid grid)
		{
			_lineGrid = grid;
			flowInterval = riverPath.FLowInterval;

			LinePoint[] path = riverPath.Path;
			_flowPath = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			// Walks the path backwards, pairing each point with the one before it: for path A,B,C
			// the exchanges are (C,B) then (B,A), so n points give n-1 exchanges and a path of one
			// or zero points gives none.
			for (int i = path.Length - 1; i > 0; )
			{
				LinePoint p1 = path[i];
				i--;
				LinePoint p2 = path[i];
				_flowPath.Add(new LineCellPositionExchangeInfo { Point1 = p1, Point2 = p2 });
			}

			// The point set backs InRiver lookups; each point is also marked as river terrain as
			// it is added.
			_points = HashSetPool<LinePoint>.Instance.Rent();
			foreach (var point in path)
			{
				_points.Add(point);
				EnterRiver(grid.GetCell(point));
			}
		}

		[PoolableDestroy]
		public void DoDestroy()
		{
			// The timer exists only if StartFlow ran, so an unstarted river skips the teardown.
			if (_timer != null)
			{
				_timer.OnTick -= FlowTimerTick;
				_timer.Active = false;
				_timer.Destroy();
				_timer = null;
			}

			_flowPath.Clear();
			ListPool<LineCellPositionExchangeInfo>.Instance.Return(_flowPath);

			_points.Clear();
			HashSetPool<LinePoint>.Instance.Return(_points);
		}

		public bool InRiver(in LinePoint point)
		{
			return _points.Contains(point);
		}

		public void StartFlow()
		{
			if (_timer == null)
			{
				_timer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
				_timer.OnTick += FlowTimerTick;
				// flowInterval was copied from the path in DoInit, so the tick rate is fixed per
				// rental.
				_timer.Interval = flowInterval;
				_timer.Active = true;
			}
		}

		public void EnterRiver(ILineCell lineCell)
		{
			lineCell.Terrain |= Interface.Terrain.River;
			lineCell.CanPenetrate = true;
		}

		public void LeaveRiver(ILineCell lineCell)
		{
			lineCell.Terrain &= ~Interface.Terrain.River;
			lineCell.CanPenetrate = false;
		}

		private void FlowTimerTick(ITimer timer)
		{
			_lineGrid.BatchExchangePosition(_flowPath, true);
		}
	}
}
