/*
 * Holds a rectangular board of line cells that can be pooled and serialized with MessagePack.
 * GridLayout maps each row and column to a cell id, Cells maps ids to cells, and every move
 * rewrites both the layout slot and the cell's LinePoint. DoInit, marked as the pool's init hook,
 * rents the Cells dictionary that either Init overload fills, subscribing to each cell's state
 * events so the destroyable counters stay current. Swaps, terrain flag changes and connections
 * raise events for listeners. The ChongLie methods reshuffle cells by building lists of swaps and
 * applying them in batches, while search helpers find linkable pairs through LinkChecker or pick
 * random empty or destroyable cells.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using MessagePack;
using Models.Interface;
using Models.Msgs;
using PropertyChanged;

namespace Models
{
	[Poolable]
	[MessagePackObject(false)]
	public class LineGrid : IClientSyncLineGrid
	{
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// OnCellBorn, OnCellDestroyed and OnDestroyableCellCountChanged are raised from
		/// OnCellStateChanged; OnCellDestroyed and OnAfterCellDestroyed can also be raised directly
		/// through NotifyCellDestroyed, which leaves the counters untouched.
		/// </summary>
		public event Action<ILineGrid, ILineCell> OnCellBorn;
		public event Action<ILineGrid, ILineCell> OnCellDestroyed;
		public event Action<ILineGrid, ILineCell> OnAfterCellDestroyed;
		public event Action<ILineGrid, int> OnDestroyableCellCountChanged;
		/// <summary>
		/// ExchangePosition raises the single-swap pair unless notNotify is set.
		/// BatchExchangePosition raises the list pair when notifyChangePos is set, and the public
		/// ChongLie methods raise OnCellsExchangePos with every swap they applied.
		/// </summary>
		public event Action<ILineGrid, LineCellPositionExchangeInfo> OnBeforeCellExchangePos;
		public event Action<ILineGrid, LineCellPositionExchangeInfo> OnCellExchangePos;
		public event Action<ILineGrid, List<LineCellPositionExchangeInfo>> OnBeforeCellsExchangePos;
		public event Action<ILineGrid, List<LineCellPositionExchangeInfo>> OnCellsExchangePos;
		/// <summary>
		/// Raised by ConnectLineCells between the cells' NotifyConnect and NotifyAfterConnect
		/// calls.
		/// </summary>
		public event Action<ILineGrid, int, ILineCell, ILineCell> OnConnectCells;
		/// <summary>
		/// Terrain events receive the full position list, including points outside the grid that
		/// were skipped.
		/// </summary>
		public event Action<ILineGrid, List<LinePoint>, Terrain> OnTerrainOverlay;
		public event Action<ILineGrid, List<LinePoint>, Terrain> OnTerrainBackout;
		
		/// <summary>
		/// Excluded from MessagePack serialization and from property change notification.
		/// </summary>
		[IgnoreMember]
		[DoNotNotify]
		public string Name { get; set; }
		
		/// <summary>
		/// Keys 0 to 7 are the MessagePack array positions of these members; renumbering them
		/// changes the serialized format.
		/// </summary>
		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(0)]
		public long SyncId { get; set; }

		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(1)]
		public int UserId { get; set; }

		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(2)]
		public int RowCount { get; set; }

		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(3)]
		public int ColCount { get; set; }
		
		/// <summary>
		/// Holds one cell id per [row, col]; every id here is expected to be a key of Cells, and
		/// GetCell resolves positions through this array.
		/// </summary>
		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(4)]
		public long[,] GridLayout { get; set; }
		
		/// <summary>
		/// Rented from DictionaryPool in DoInit and returned in DoDestroy.
		/// </summary>
		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(5)]
		public Dictionary<long, LineCell> Cells { get; set; }
		
		/// <summary>
		/// DestroyableCellsMaxCount rises each time a cell gains the Destroyable flag, and
		/// DestroyedCellsCount each time a destroyable cell becomes Destroyed; Clone copies both
		/// rather than recounting them.
		/// </summary>
		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(6)]
		public int DestroyableCellsMaxCount { get; set; }
		
		[ClientSyncMember(SyncMemberType.Simple)]
		[Key(7)]
		public int DestroyedCellsCount { get; set; }
		
		[IgnoreMember]
		public long Id => this.SyncId;

		/// <summary>
		/// Cells still left to clear: with a max of 10 and 3 destroyed, this is 7.
		/// </summary>
		[IgnoreMember] public int DestroyableCellsCount => this.DestroyableCellsMaxCount - this.DestroyedCellsCount;

		/// <summary>
		/// For example, 8 rows by 6 columns gives 48.
		/// </summary>
		[IgnoreMember] public int GridSize => this.RowCount * this.ColCount;

		/// <summary>
		/// Only zeroes the counters; Cells is assigned in DoInit, so a grid made with new has no
		/// dictionary until DoInit runs.
		/// </summary>
		public LineGrid()
		{
			this.DestroyableCellsMaxCount = 0;
			this.DestroyedCellsCount = 0;
		}

		/// <summary>
		/// Rents from ObjectPool instead of allocating; pair each Create with Destroy so the
		/// instance goes back to the pool.
		/// </summary>
		public static LineGrid Create()
		{
			return ObjectPool.Instance.Rent<LineGrid>();
		}

		/// <summary>
		/// Repeats the constructor's reset because a rented instance may carry counts from its
		/// previous use, and rents the Cells dictionary that Init fills.
		/// </summary>
		[PoolableInit]
		public void DoInit()
		{
			this.DestroyableCellsMaxCount = 0;
			this.DestroyedCellsCount = 0;
			this.Cells = DictionaryPool<long, LineCell>.Instance.Rent();
		}

		/// <summary>
		/// Builds a fresh board from data. The grid id comes from GetId(0) and each cell id from
		/// the cell's row-major index, so with 5 columns the cell at row 2, column 3 uses 13. Each
		/// cell receives the template's properties, and a duplicate id makes Dictionary.Add throw.
		/// </summary>
		public void Init(ILineGridData template, IUniqueIdGenerator uniqueIdGenerator)
		{
			this.SyncId = uniqueIdGenerator.GetId(0);
			this.RowCount = template.RowCount;
			this.ColCount = template.ColCount;
			this.GridLayout = new long[template.RowCount, template.ColCount];

			for (int row = 0; row < template.RowCount; ++row)
			{
				for (int col = 0; col < template.ColCount; ++col)
				{
					LineCell lineCellTemp = LineCell.Create(row, col, uniqueIdGenerator.GetId(row * template.ColCount + col));
					template.GetCellData(row, col).CopyPropertiesTo(lineCellTemp);

					this.GridLayout[row, col] = lineCellTemp.Id;
					this.Cells.Add(lineCellTemp.Id, lineCellTemp);
					
					// These subscriptions feed OnCellStateChanged and OnStateAfterChanged, keeping
					// the counters in step with the cells; DoDestroy removes them before
					// destroying the cells.
					lineCellTemp.OnStateChanged += this.OnCellStateChanged;
					lineCellTemp.OnStateAfterChanged += this.OnStateAfterChanged;
				}
			}
		}
		
		/// <summary>
		/// Copies another grid cell by cell, deriving each new id from the template cell's id and
		/// copying all its properties. SyncId and the counters are not set here; Clone assigns them
		/// afterwards.
		/// </summary>
		public void Init(ILineGrid template, IUniqueIdGenerator uniqueIdGenerator)
		{
			this.RowCount = template.RowCount;
			this.ColCount = template.ColCount;
			this.GridLayout = new long[template.RowCount, template.ColCount];
			for (int row = 0; row < template.RowCount; ++row)
			{
				for (int col = 0; col < template.ColCount; ++col)
				{
					ILineCell lineCell = template.GetCell(row, col);
					LineCell lineCellTemp = LineCell.Create(row, col, uniqueIdGenerator.GetId(lineCell.Id));
					lineCell.CopyAllPropertiesTo(lineCellTemp);
					
					this.GridLayout[row, col] = lineCellTemp.Id;
					this.Cells.Add(lineCellTemp.Id, lineCellTemp);
					
					lineCellTemp.OnStateChanged += this.OnCellStateChanged;
					lineCellTemp.OnStateAfterChanged += this.OnStateAfterChanged;
				}
			}
		}

		/// <summary>
		/// Unsubscribes each cell before destroying it, so a destroyed cell's state changes no
		/// longer reach this grid, then returns the dictionary to its pool.
		/// </summary>
		[PoolableDestroy]
		public void DoDestroy()
		{
			foreach (LineCell cell in this.Cells.Values)
			{
				cell.OnStateChanged -= this.OnCellStateChanged;
				cell.OnStateAfterChanged -= this.OnStateAfterChanged;
				cell.Destroy();
			}
			DictionaryPool<long, LineCell>.Instance.Return(this.Cells);
		}

		public void Destroy()
		{
			ObjectPool.Instance.Return(this);
		}

		/// <summary>
		/// Raises both destroy events directly, without the state check in OnCellStateChanged and
		/// without changing DestroyedCellsCount.
		/// </summary>
		public void NotifyCellDestroyed(ILineCell cell)
		{
			OnCellDestroyed?.Invoke(this, cell);
			OnAfterCellDestroyed?.Invoke(this, cell);
		}

		public ILineCellData GetCellData(int row, int col)
		{
			return this.GetCell(row, col);
		}

		/// <summary>
		/// Out-of-range coordinates and ids missing from Cells both yield null, so callers must
		/// null-check the result.
		/// </summary>
		public ILineCell GetCell(int row, int col)
		{
			if (row >= 0 && row < this.RowCount && col >= 0 && col < this.ColCount)
			{
				this.Cells.TryGetValue(this.GridLayout[row, col], out var cell);
				return cell;
			}
			return null;
		}
		
		public ILineCell GetCell(LinePoint point)
		{
			return this.GetCell(point.Row, point.Col);
		}
		
		public ILineCell GetCell(long id)
		{
			this.Cells.TryGetValue(id, out var cell);
			return cell;
		}

		/// <summary>
		/// The cast picks the explicit ILineCell enumerator; the public GetEnumerator yields
		/// IClientSyncLineCell, and the non-generic one yields dictionary entries.
		/// </summary>
		public void ResetState()
		{
			foreach (ILineCell lineCell in (IEnumerable<ILineCell>)this)
			{
				lineCell.State = LineCellState.UnInitiated;
			}
		}
		
		/// <summary>
		/// The copy keeps this grid's SyncId and counters, while its cell ids come from the
		/// generator given this grid's cell ids.
		/// </summary>
		public LineGrid Clone(IUniqueIdGenerator uniqueIdGenerator)
		{
			LineGrid grid = Create();
			grid.Init(this, uniqueIdGenerator);
			grid.SyncId = this.SyncId;
			grid.DestroyableCellsMaxCount = this.DestroyableCellsMaxCount;
			grid.DestroyedCellsCount = this.DestroyedCellsCount;
			return grid;
		}
		
		/// <summary>
		/// Uses UseSeedAsUniqueIdGenerator.Default for the copied cell ids.
		/// </summary>
		public ILineGrid Clone()
		{
			return this.Clone(UseSeedAsUniqueIdGenerator.Default);
		}
		
		/// <summary>
		/// Both cells get NotifyBeforeConnect, then each is told its partner, then listeners hear
		/// OnConnectCells, and finally both get NotifyAfterConnect. The result is true when either
		/// cell reports IsEmpty after all these calls.
		/// </summary>
		public bool ConnectLineCells(int operatorId, ILineCell startCell, ILineCell endCell)
		{
			startCell.NotifyBeforeConnect(operatorId);
			endCell.NotifyBeforeConnect(operatorId);
			startCell.NotifyConnect(endCell, operatorId);
			endCell.NotifyConnect(startCell, operatorId);
			OnConnectCells?.Invoke(this, operatorId, startCell, endCell);
			startCell.NotifyAfterConnect(operatorId);
			endCell.NotifyAfterConnect(operatorId);
			
			if (startCell.IsEmpty || endCell.IsEmpty)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// A swap is allowed only when both points lie inside the grid and map to an existing cell.
		/// </summary>
		private bool CanExchangePosition(LineCellPositionExchangeInfo exchangeInfo)
		{
			LinePoint point1 = exchangeInfo.Point1;
			LinePoint point2 = exchangeInfo.Point2;
			if (this.GetCell(point1) == null)
			{
				return false;
			}
			if (this.GetCell(point2) == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes both layout slots before updating the cells' LinePoint, so GridLayout and each
		/// cell's own position agree once the method returns. DoBeforeChangePosition receives the
		/// point the cell will move to, and DoAfterChangePosition the point it left. notNotify
		/// suppresses only the two grid events; the cell hooks always run. Returns false without
		/// changes when either point has no cell.
		/// </summary>
		public bool ExchangePosition(LineCellPositionExchangeInfo exchangeInfo, bool notNotify = false)
		{
			if (!CanExchangePosition(exchangeInfo))
			{
				return false;
			}
			
			if (!notNotify)
			{
				OnBeforeCellExchangePos?.Invoke(this, exchangeInfo);
			}
			
			LinePoint point1 = exchangeInfo.Point1;
			LinePoint point2 = exchangeInfo.Point2;

			ILineCell lineCell1 = this.GetCell(point1);
			ILineCell lineCell2 = this.GetCell(point2);

			lineCell1.DoBeforeChangePosition(point2);
			lineCell2.DoBeforeChangePosition(point1);

			this.GridLayout[point2.Row, point2.Col] = lineCell1.Id;
			this.GridLayout[point1.Row, point1.Col] = lineCell2.Id;

			//交换位置
			lineCell1.LinePoint = point2;
			lineCell2.LinePoint = point1;

			lineCell1.DoAfterChangePosition(point1);
			lineCell2.DoAfterChangePosition(point2);

			if (!notNotify)
			{
				//通知客户端对象改变位置
				OnCellExchangePos?.Invoke(this, exchangeInfo);
			}
			
			return true;
		}
		
		/// <summary>
		/// Every info is validated against the layout before any swap, then applied in list order,
		/// so a point named in several infos moves whichever cell occupies it at that moment.
		/// Handlers get the filtered list, which goes back to the pool when the method ends, so
		/// they should not keep a reference to it.
		/// </summary>
		public void BatchExchangePosition(List<LineCellPositionExchangeInfo> exchangeInfos, bool notifyChangePos = true)
		{
			List<LineCellPositionExchangeInfo> validExchangeInfos = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			try
			{
				foreach (LineCellPositionExchangeInfo exchangeInfo in exchangeInfos)
				{
					if (this.CanExchangePosition(exchangeInfo))
					{
						validExchangeInfos.Add(exchangeInfo);
					}
				}

				if (notifyChangePos)
				{
					OnBeforeCellsExchangePos?.Invoke(this, validExchangeInfos);
				}

				foreach (LineCellPositionExchangeInfo exchangeInfo in validExchangeInfos)
				{
					this.ExchangePosition(exchangeInfo, true);
				}

				if (notifyChangePos)
				{
					OnCellsExchangePos?.Invoke(this, validExchangeInfos);
				}
			}
			finally
			{
				ListPool<LineCellPositionExchangeInfo>.Instance.Return(validExchangeInfos);
			}
		}
		
		/// <summary>
		/// Sets the given Terrain bits on each in-grid cell with OR, leaving its other bits
		/// unchanged; BatchBackoutTerrain clears the same bits with AND NOT.
		/// </summary>
		public void BatchOverlayTerrain(List<LinePoint> posList, Terrain terrain)
		{
			foreach (LinePoint pos in posList)
			{
				ILineCell lineCell = this.GetCell(pos);
				if (lineCell != null)
				{
					lineCell.Terrain |= terrain;
				}
			}
			
			OnTerrainOverlay?.Invoke(this, posList, terrain);
		}

		public void BatchBackoutTerrain(List<LinePoint> posList, Terrain terrain)
		{
			foreach (LinePoint pos in posList)
			{
				ILineCell lineCell = this.GetCell(pos);
				if (lineCell != null)
				{
					lineCell.Terrain &= ~terrain;
				}
			}
			
			OnTerrainBackout?.Invoke(this, posList, terrain);
		}

		/// <summary>
		/// Shuffles every destroyable, non-reserved cell among those same positions. Each round
		/// pairs a random remaining point with the last one and drops the last, a Fisher-Yates
		/// shuffle over positions: for points A, B, C it might record (A, C), (B, B), (A, A),
		/// self-swaps included. The swaps are applied without batch events and appended to
		/// allExchangeInfos; any exception yields false.
		/// </summary>
		private bool ChongLiePVP(List<LineCellPositionExchangeInfo> allExchangeInfos)
		{
			List<LinePoint> destroyableCells = ListPool<LinePoint>.Instance.Rent();
			List<LineCellPositionExchangeInfo> exchangeInfos = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			destroyableCells.Clear();
			exchangeInfos.Clear();
			try
			{
				for (int row = 0; row < this.RowCount; ++row)
				{
					for (int col = 0; col < this.ColCount; ++col)
					{
						ILineCell cell = this.GetCell(row, col);
						if (cell.IsDestroyable && !cell.IsReservedPos)
						{
							destroyableCells.Add(new LinePoint {Row = row, Col = col});
						}
					}
				}

				//重新打乱位置
				while (destroyableCells.Count > 0)
				{
					int index1 = SafeRandom.Instance.Next(0, destroyableCells.Count);
					LinePoint cell1Point = destroyableCells[index1];
					LinePoint cell2Point = destroyableCells[destroyableCells.Count - 1];

					exchangeInfos.Add(new LineCellPositionExchangeInfo {Point1 = cell1Point, Point2 = cell2Point});
					destroyableCells.RemoveAt(destroyableCells.Count - 1);
				}

				this.BatchExchangePosition(exchangeInfos, false);
				allExchangeInfos.AddRange(exchangeInfos);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				ListPool<LinePoint>.Instance.Return(destroyableCells);
				ListPool<LineCellPositionExchangeInfo>.Instance.Return(exchangeInfos);
			}
		}
		
		/// <summary>
		/// Raises OnCellsExchangePos once, with all swaps, only when the shuffle succeeded; the
		/// list returns to the pool afterwards.
		/// </summary>
		public bool ChongLiePVP()
		{
			List<LinePoint> destroyableCells = ListPool<LinePoint>.Instance.Rent();
			List<LineCellPositionExchangeInfo> allExchangeInfos = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			try
			{
				bool result = this.ChongLiePVP(allExchangeInfos);
				if (result)
				{
					OnCellsExchangePos?.Invoke(this, allExchangeInfos);
				}
				return result;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				ListPool<LinePoint>.Instance.Return(destroyableCells);
				ListPool<LineCellPositionExchangeInfo>.Instance.Return(allExchangeInfos);
			}
		}
		
		/// <summary>
		/// Rearranges the board in three rounds against lineGridAtStart, which must have the same
		/// rows and columns; a missing cell there throws, and the method returns false while
		/// keeping any swaps already applied. Round one fills the neighbours of reserved movable
		/// cells. Round two shuffles the snapshot's destroyable positions not yet used. Round three
		/// shuffles its destroyable or empty positions that are still unused. Each round's swaps
		/// are applied before the next round reads the board and are appended to allExchangeInfos
		/// in that order.
		/// </summary>
		private bool ChongLiePVE(ILineGrid lineGridAtStart, List<LineCellPositionExchangeInfo> allExchangeInfos)
		{
			List<LinePoint> reserverdPosCells = ListPool<LinePoint>.Instance.Rent();
			reserverdPosCells.Clear();
			List<LinePoint> keChongLieCells = ListPool<LinePoint>.Instance.Rent();
			keChongLieCells.Clear();
			List<LinePoint> targetCells = ListPool<LinePoint>.Instance.Rent();
			targetCells.Clear();
			HashSet<LinePoint> usedPos = HashSetPool<LinePoint>.Instance.Rent();
			usedPos.Clear();
			List<LineCellPositionExchangeInfo> exchangeInfos = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			exchangeInfos.Clear();

			try
			{
				for (int row = 0; row < this.RowCount; ++row)
				{
					for (int col = 0; col < this.ColCount; ++col)
					{
						ILineCell cell = this.GetCell(row, col);
						// Destroyable cells split into anchors that stay put (reserved or
						// immovable) and movable cells that can be drawn as replacements.
						if (cell.IsDestroyable)
						{
							if (cell.IsReservedPos || !cell.IsMoveable)
							{
								reserverdPosCells.Add(new LinePoint { Row = row, Col = col });
							}
							else
							{
								keChongLieCells.Add(new LinePoint { Row = row, Col = col });
							}
						}
					}
				}

				// Every anchor position is marked used so later rounds leave it alone; only
				// movable anchors go on to fill neighbours.
				foreach (LinePoint point in reserverdPosCells)
				{
					if (!usedPos.Contains(point))
					{
						usedPos.Add(point);
					}

					ILineCell cell = this.GetCell(point);
					if (!cell.IsMoveable)
					{
						continue;
					}

					//上边位置
					int count = cell.HP;
					LinePoint orientationPoint = new LinePoint(point.Row - 1, point.Col);
					ILineCell orientationCell = this.GetCell(orientationPoint);
					if (orientationCell != null && !orientationCell.IsReservedPos)
					{
						ChongLiePVECell(orientationPoint, ref count, ref exchangeInfos, ref keChongLieCells, ref usedPos);
					}

					if (count == 0)
					{
						continue;
					}
					//下边位置
					orientationPoint = new LinePoint(point.Row + 1, point.Col);
					orientationCell = this.GetCell(orientationPoint);
					if (orientationCell != null && !orientationCell.IsReservedPos)
					{
						ChongLiePVECell(orientationPoint, ref count, ref exchangeInfos, ref keChongLieCells, ref usedPos);
					}

					if (count == 0)
					{
						continue;
					}
					//左边位置
					orientationPoint = new LinePoint(point.Row, point.Col - 1);
					orientationCell = this.GetCell(orientationPoint);
					if (orientationCell != null && !orientationCell.IsReservedPos)
					{
						ChongLiePVECell(orientationPoint, ref count, ref exchangeInfos, ref keChongLieCells, ref usedPos);
					}

					if (count == 0)
					{
						continue;
					}
					//右边位置
					orientationPoint = new LinePoint(point.Row, point.Col + 1);
					orientationCell = this.GetCell(orientationPoint);
					if (orientationCell != null && !orientationCell.IsReservedPos)
					{
						ChongLiePVECell(orientationPoint, ref count, ref exchangeInfos, ref keChongLieCells, ref usedPos);
					}
				}

				// Round one's swaps were recorded against the board before any was applied and run
				// here in one batch.
				this.BatchExchangePosition(exchangeInfos, false);
				allExchangeInfos.AddRange(exchangeInfos);
				exchangeInfos.Clear();
				//第一阶段重列预设位置的方块后，有可能有些原始位置的方块也被覆盖了，下面我们计算需要重列的方块
				for (int row = 0; row < this.RowCount; ++row)
				{
					for (int col = 0; col < this.ColCount; ++col)
					{
						LinePoint point = new LinePoint(row, col);
						if (lineGridAtStart.GetCell(point).IsDestroyable && !usedPos.Contains(point))
						{
							targetCells.Add(point);
						}
					}
				}
				// Shuffles the snapshot's destroyable positions that round one left unclaimed; the
				// cells moved are whatever now sits at those points.
				RearrangeTargetCells(targetCells, ref exchangeInfos);
				this.BatchExchangePosition(exchangeInfos, false);
				allExchangeInfos.AddRange(exchangeInfos);
				exchangeInfos.Clear();

				//计算需要重列的方块
				foreach (LinePoint point in targetCells)
				{
					// Positions from round two that now hold a destroyable cell are claimed, so
					// round three reshuffles only the ones that do not.
					if (this.GetCell(point).IsDestroyable && !usedPos.Contains(point))
					{
						usedPos.Add(point);
					}
				}

				targetCells.Clear();
				for (int row = 0; row < this.RowCount; ++row)
				{
					for (int col = 0; col < this.ColCount; ++col)
					{
						LinePoint point = new LinePoint(row, col);
						ILineCell cell = lineGridAtStart.GetCell(point);
						if (cell.IsDestroyable || cell.IsEmpty)  //空白的方块也进行重列
						{
							if (!usedPos.Contains(point))
							{
								targetCells.Add(point);
							}
						}
					}
				}
				// Round three takes snapshot positions that were destroyable or empty and are
				// still unclaimed, and shuffles them once more.
				RearrangeTargetCells(targetCells, ref exchangeInfos);
				this.BatchExchangePosition(exchangeInfos, false);
				allExchangeInfos.AddRange(exchangeInfos);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				ListPool<LinePoint>.Instance.Return(reserverdPosCells);
				ListPool<LinePoint>.Instance.Return(keChongLieCells);
				ListPool<LinePoint>.Instance.Return(targetCells);
				HashSetPool<LinePoint>.Instance.Return(usedPos);
				ListPool<LineCellPositionExchangeInfo>.Instance.Return(exchangeInfos);
			}
		}

		/// <summary>
		/// When keChongLieCells is empty, nothing is recorded, count stays the same and target is
		/// not marked used. Otherwise one random movable point is drawn, count drops by one and
		/// target is claimed.
		/// </summary>
		private static void ChongLiePVECell(LinePoint target, ref int count, ref List<LineCellPositionExchangeInfo> exchangeInfos,
			                                ref List<LinePoint> keChongLieCells, ref HashSet<LinePoint> usedPos)
		{
			bool exchanged = false;
			if (keChongLieCells.Count > 0)
			{
				int index = SafeRandom.Instance.Next(0, keChongLieCells.Count);
				LinePoint keChongLiePoint = keChongLieCells[index];
				keChongLieCells.RemoveAt(index);
				// The chosen movable point is removed from keChongLieCells, and the swap is only
				// recorded; the caller applies it.
				LineCellPositionExchangeInfo info = new LineCellPositionExchangeInfo { Point1 = keChongLiePoint, Point2 = target };
				exchangeInfos.Add(info);
				exchanged = true;
			}

			if (exchanged)
			{
				count -= 1;
				usedPos.Add(target);
			}
		}
		
		/// <summary>
		/// Runs the three-round rearrangement up to maxAttemp times and stops early once
		/// IsStalemate finds a linkable pair; with maxAttemp at 1 it runs once. The result is true
		/// only when a pair is linkable afterwards, yet OnCellsExchangePos is raised with every
		/// applied swap either way.
		/// </summary>
		public bool ChongLiePVE(ILineGrid lineGridAtStart)
		{
			List<LineCellPositionExchangeInfo> allExchangeInfos = ListPool<LineCellPositionExchangeInfo>.Instance.Rent();
			try
			{
				allExchangeInfos.Clear();
				bool result = false;
				//限制重列次数，避免耗时太长
				int maxAttemp = 1;
				for (int i = 0; i < maxAttemp; ++i)
				{
					this.ChongLiePVE(lineGridAtStart, allExchangeInfos);

					if (!this.IsStalemate())
					{
						result = true;
						break;  //不是stalemate了表示可以消除了
					}
				}

				OnCellsExchangePos?.Invoke(this, allExchangeInfos);
				return result;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				ListPool<LineCellPositionExchangeInfo>.Instance.Return(allExchangeInfos);
			}
		}
		
		/// <summary>
		/// A stalemate means DetectConnectCellPair finds not even one linkable pair.
		/// </summary>
		public bool IsStalemate()
		{
			return !this.DetectConnectCellPair();
		}

		/// <summary>
		/// Scans start cells in row-major order and, for each, every later cell: the rest of its
		/// row, then the whole rows below from column 0. Each Choosable pair accepted by
		/// LinkChecker.Check counts pair down. The scan returns true at zero; otherwise it moves on
		/// to the next start cell. With pair 2, the first link drops it to 1 and skips ahead, and
		/// the second returns true. With fewer links the result is false, though pairs still holds
		/// those found.
		/// </summary>
		public bool DetectConnectCellPair(int pair = 1, List<LineCellPair> pairs = null)
		{
			if (pair > 1 && pairs == null)
			{
				return false;
			}

			bool result = false;
			List<LinePoint> zigzagStorage = ListPool<LinePoint>.Instance.Rent();
			try
			{
				pairs?.Clear();
				for (int row = 0; row < RowCount && !result; ++row)
				{
					for (int col = 0; col < ColCount && !result; ++col)
					{
						//枚举一个可以消除的方块
						ILineCell startCell = this.GetCell(row, col);
						if (!startCell.Choosable)
						{
							continue;
						}

						//此方块已经在可以消除的列表中
						if (pairs != null && pairs.Count(a => a.EndCell.Id == startCell.Id) > 0)
						{
							continue;
						}

						int rowStep = row;
						int colStep = col + 1;
						bool nexted = false;
						while (rowStep < RowCount && !result && !nexted)
						{
							while (colStep < ColCount && !result && !nexted)
							{
								ILineCell endCell = this.GetCell(rowStep, colStep);
								if (endCell.Choosable)
								{
									LinePoint secondPoint = new LinePoint { Row = row, Col = col };
									LinePoint firstPoint = new LinePoint { Row = rowStep, Col = colStep };

									// zigzagStorage is scratch space shared by every Check call
									// and goes back to the pool in finally.
									if (LinkChecker.Check(this, secondPoint, firstPoint, zigzagStorage))
									{
										pair--;
										if (pair == 0)
										{
											result = true;
										}
										else
										{
											nexted = true;
										}
										pairs?.Add(new LineCellPair
												{
													StartCell = startCell,
													EndCell = endCell,
												});
									}
								}

								colStep++;
							}

							// After the start cell's own row, the inner scan restarts at column 0.
							colStep = 0;
							rowStep++;
						}
					}
				}
			}
			finally
			{
				ListPool<LinePoint>.Instance.Return(zigzagStorage);
			}
			return result;
		}

		/// <summary>
		/// 随机获取空位
		/// </summary>
		public bool RandomEmptyCells(List<ILineCell> lineCells, int count)
		{
			// Picks up to count distinct empty, non-reserved cells at random into lineCells, which
			// is cleared first. True means at least one was picked, so a count of 0 or no empty
			// cell gives false.
			bool result = false;
			List<ILineCell> emptyCells = ListPool<ILineCell>.Instance.Rent();
			try
			{
				lineCells.Clear();
				foreach (LineCell cell in Cells.Values)
				{
					if (cell.IsEmpty && !cell.IsReservedPos)
					{
						emptyCells.Add(cell);
					}
				}
				
				while (count > 0 && emptyCells.Count > 0)
				{
					int index = SafeRandom.Instance.Next(0, emptyCells.Count);
					ILineCell cell = emptyCells[index];
					emptyCells.RemoveAt(index);
					lineCells.Add(cell);
					count--;
					result = true;
				}
			}
			finally
			{
				ListPool<ILineCell>.Instance.Return(emptyCells);
			}

			return result;
		}

		/// <summary>
		/// Chooses uniformly among all destroyable cells, reserved ones included, and returns null
		/// when there are none.
		/// </summary>
		public ILineCell RandomDestroyableCell()
		{
			ILineCell result = null;
			List<ILineCell> tmpLineCells = ListPool<ILineCell>.Instance.Rent();
			tmpLineCells.Clear();
			try
			{
				foreach (LineCell cell in Cells.Values)
				{
					if (cell.IsDestroyable)
					{
						tmpLineCells.Add(cell);
					}
				}

				if (tmpLineCells.Count > 0)
				{
					int index = SafeRandom.Instance.Next(0, tmpLineCells.Count);
					result = tmpLineCells[index];
				}
			}
			finally
			{
				ListPool<ILineCell>.Instance.Return(tmpLineCells);
			}
			return result;
		}

		/// <summary>
		/// Accepts only an in-grid cell that is empty and not reserved; cell is set even when the
		/// check fails.
		/// </summary>
		private bool IsValidEmptyLineCell(LinePoint pos, out ILineCell cell)
		{
			cell = this.GetCell(pos);
			return cell != null && cell.IsEmpty && !cell.IsReservedPos;
		}

		/// <summary>
		/// 在以center为中心、距离为distance的方形边框上随机取一点
		/// </summary>
		private static LinePoint RandomNearLinePoint(in LinePoint center, in int distance)
		{
			// orientation is the row offset and rowOffset becomes the column offset. When the row
			// offset is not on the top or bottom edge, the column offset is forced to plus or
			// minus distance, so the point always lies on the ring; a drawn 0 maps to the left
			// side. For distance 1 and row offset 0, the result is the left or right neighbour.
			int orientation = SafeRandom.Instance.Next(-distance, distance + 1);
			int rowOffset = SafeRandom.Instance.Next(-distance, distance + 1);
			if (Math.Abs(orientation) != distance)
			{
				rowOffset = distance * (rowOffset > 0 ? 1 : -1);
			}
			return new LinePoint(center.Row + orientation, center.Col + rowOffset);
		}

		/// <summary>
		/// Walks the ring at distance 1 around center from a random start, then rings 2, 3 and so
		/// on, until an empty non-reserved cell turns up. Each step moves left along the top edge,
		/// down the left edge, right along the bottom and up the right edge. For distance 1
		/// starting at offset (-1,0), it visits (-1,-1), (0,-1), (1,-1), (1,0), (1,1), (0,1),
		/// (-1,1), then returns to the start, which ends that ring.
		/// </summary>
		public bool RandomNearEmptyCell(in LinePoint center, out ILineCell lineCell)
		{
			int distance = 1;
			LinePoint currentOriPos = LineGrid.RandomNearLinePoint(center, distance);
			LinePoint current = currentOriPos;
			while (!this.IsValidEmptyLineCell(current, out lineCell))
			{
				LinePoint offset = current - center;
				if (offset.Col <= 0)
				{
					//左边
					if (offset.Row == -distance)
					{
						if (offset.Col == -distance)
						{
							offset.Row += 1;
						}
						else
						{
							offset.Col -= 1;
						}
					}
					else if (offset.Row == distance)
					{
						offset.Col += 1;
					}
					else
					{
						offset.Row += 1;
					}
				}
				else
				{
					//右边
					if (offset.Row == distance)
					{
						if (offset.Col == distance)
						{
							offset.Row -= 1;
						}
						else
						{
							offset.Col += 1;
						}
					}
					else if (offset.Row == -distance)
					{
						offset.Col -= 1;
					}
					else
					{
						offset.Row -= 1;
					}
				}
				current = center + offset;
				if (current == currentOriPos)
				{
					// The search gives up once distance exceeds both RowCount and ColCount; on
					// false, lineCell holds whatever the last probe found.
					if (distance > this.RowCount && distance > this.ColCount)
					{
						return false;
					}
					distance++;
					currentOriPos = LineGrid.RandomNearLinePoint(center, distance);
					current = currentOriPos;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Collects destroyable, non-reserved cells other than exclude, matched by id, then draws
		/// at random only while more than one remains. One candidate is therefore always left out:
		/// with 3 candidates and a count of 5, two are returned.
		/// </summary>
		public bool RandomExchangeableDestroyableCells(List<ILineCell> lineCells, int count, ILineCell exclude)
		{
			bool result = false;
			List<ILineCell> tmpCells = ListPool<ILineCell>.Instance.Rent();
			try
			{
				lineCells.Clear();
				foreach (LineCell cell in Cells.Values)
				{
					if (cell.Id != exclude.Id && cell.IsDestroyable && !cell.IsReservedPos)
					{
						tmpCells.Add(cell);
					}
				}
				
				while (count > 0 && tmpCells.Count > 1)
				{
					int index = SafeRandom.Instance.Next(0, tmpCells.Count);
					ILineCell cell = tmpCells[index];
					tmpCells.RemoveAt(index);
					lineCells.Add(cell);
					count--;
					result = true;
				}
			}
			finally
			{
				ListPool<ILineCell>.Instance.Return(tmpCells);
			}

			return result;
		}

		/// <summary>
		/// Repeatedly draws a random destroyable cell and pairs it with the first remaining cell
		/// that LinkChecker.IsPair accepts; both then leave the pool. A drawn cell with no partner
		/// is discarded. Stops when pair reaches zero or fewer than two cells remain; true means at
		/// least one pair was made.
		/// </summary>
		public bool RandomPair(int pair, List<LineCellPair> pairs)
		{
			bool result = false;
			List<LineCell> tmpLineCells = ListPool<LineCell>.Instance.Rent();
			try
			{
				pairs.Clear();
				foreach (LineCell cell in Cells.Values)
				{
					if (cell.IsDestroyable)
					{
						tmpLineCells.Add(cell);
					}
				}

				if (tmpLineCells.Count > 1)
				{
					while (pair > 0 && tmpLineCells.Count > 1)
					{
						int index = SafeRandom.Instance.Next(0, tmpLineCells.Count);
						LineCell cell = tmpLineCells[index];
						tmpLineCells.RemoveAt(index);
						for (int i = 0; i < tmpLineCells.Count; ++i)
						{
							LineCell temp = tmpLineCells[i];
							if (LinkChecker.IsPair(cell, temp))
							{
								result = true;
								tmpLineCells.RemoveAt(i);
								pair--;
								pairs.Add(new LineCellPair() {StartCell = cell, EndCell = temp});
								break;
							}
						}
					}
				}
			}
			finally
			{
				ListPool<LineCell>.Instance.Return(tmpLineCells);
			}

			return result;
		}
		
		/// <summary>
		/// Every candidate must pass IsPair against targetCell. The first pair starts with
		/// targetCell; after that, one match becomes the start and the next match the end. With
		/// candidates A (no), B, C and D and pairCount 2, it returns (target, B) and (C, D). The
		/// search ends when a scan reaches the last candidate without a match.
		/// </summary>
		public bool RandomTargetDestroyableCellPair(in ILineCell targetCell, List<LineCellPair> pairs, int pairCount = 1)
		{
			bool result = false;
			List<LineCell> tmpLineCells = ListPool<LineCell>.Instance.Rent();
			try
			{
				pairs.Clear();
				foreach (LineCell cell in Cells.Values)
				{
					if (cell.IsDestroyable && cell.Id != targetCell.Id)
					{
						tmpLineCells.Add(cell);
					}
				}

				if (tmpLineCells.Count > 0)
				{
					ILineCell tempCell = targetCell;
					bool torelate = false;
					while (pairCount > 0 && tmpLineCells.Count > 0 && !torelate)
					{
						int listIndex = tmpLineCells.Count - 1;
						for (int i = 0; i <= listIndex; ++i)
						{
							LineCell cell = tmpLineCells[i];
							if (!LinkChecker.IsPair(targetCell, cell))
							{
								if (i == listIndex)
								{
									torelate = true;
									break;
								}
								continue;
							}
							
							if (tempCell == default)
							{
								tempCell = cell;
								tmpLineCells.RemoveAt(i);
								break;
							}
							else
							{
								pairs.Add(new LineCellPair {StartCell = tempCell, EndCell = cell});
								tmpLineCells.RemoveAt(i);
								result = true;
								pairCount--;
								tempCell = default;
								break;
							}
						}
					}
				}
			}
			finally
			{
				ListPool<LineCell>.Instance.Return(tmpLineCells);
			}

			return result;
		}
		
		/// <summary>
		/// Counts a destruction only when the old state was Destroyable, neither UnInitiated nor
		/// Destroyed, and the new state is Destroyed, so entering Destroyed again or from an
		/// uninitiated state is ignored. A cell gaining Destroyable raises the max and fires
		/// OnCellBorn. The two branches need opposite old Destroyable bits, so one change never
		/// triggers both.
		/// </summary>
		public void OnCellStateChanged(ILineCell cell, LineCellState oldState, LineCellState newState)
		{
			if ((oldState & LineCellState.Destroyable) != 0 && (oldState & (LineCellState.UnInitiated | LineCellState.Destroyed)) == 0 &&
				(newState & LineCellState.Destroyed) != 0)
			{
				this.DestroyedCellsCount++;
				this.OnDestroyableCellCountChanged?.Invoke(this, this.DestroyableCellsCount);
				this.OnCellDestroyed?.Invoke(this, cell);
			}

			if ((oldState & LineCellState.Destroyable) == 0 && (newState & LineCellState.Destroyable) != 0)
			{
				this.DestroyableCellsMaxCount++;
				this.OnDestroyableCellCountChanged?.Invoke(this, this.DestroyableCellsCount);
				this.OnCellBorn?.Invoke(this, cell);
			}
		}
		
		/// <summary>
		/// Fires whenever the Destroyed flag first appears, without the Destroyable condition that
		/// OnCellStateChanged applies.
		/// </summary>
		private void OnStateAfterChanged(ILineCell cell, LineCellState oldState, LineCellState newState)
		{
			if ((oldState & LineCellState.Destroyed) == 0 && (newState & LineCellState.Destroyed) != 0)
			{
				this.OnAfterCellDestroyed?.Invoke(this, cell);
			}
		}

		/// <summary>
		/// Yields the dictionary's id-cell entries rather than cells, unlike the two generic
		/// enumerators.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.Cells.GetEnumerator();
		}

		IEnumerator<ILineCell> IEnumerable<ILineCell>.GetEnumerator()
		{
			foreach (LineCell lineCell in this.Cells.Values)
			{
				yield return lineCell;
			}
		}

		public IEnumerator<IClientSyncLineCell> GetEnumerator()
		{
			foreach (LineCell lineCell in this.Cells.Values)
			{
				yield return lineCell;
			}
		}

		/// <summary>
		/// The explicit implementations forward to the public methods with the same in and out
		/// arguments.
		/// </summary>
		bool ILineGrid.RandomNearEmptyCell(in LinePoint center, out ILineCell lineCell)
		{
			return RandomNearEmptyCell(center, out lineCell);
		}

		bool ILineGrid.RandomTargetDestroyableCellPair(in ILineCell targetCell, List<LineCellPair> pairs, int pairCount)
		{
			return RandomTargetDestroyableCellPair(targetCell, pairs, pairCount);
		}

		/// <summary>
		/// 重新排列目标方块
		/// </summary>
		private static void RearrangeTargetCells(List<LinePoint> targetCells, ref List<LineCellPositionExchangeInfo> exchangeInfos)
		{
			// Records a Fisher-Yates shuffle over positions: for i from the count down to 1, a
			// random index below i is paired with slot i - 1, self-swaps included. With three
			// points it records three swaps, the last always a point paired with itself. Nothing
			// moves until the caller applies exchangeInfos.
			for (int i = targetCells.Count; i > 0; i--)
			{
				int index1 = SafeRandom.Instance.Next(0, i);
				LinePoint firstPoint = targetCells[index1];
				LinePoint secondPoint = targetCells[i - 1];
				LineCellPositionExchangeInfo info = new LineCellPositionExchangeInfo {Point1 = firstPoint, Point2 = secondPoint};
				exchangeInfos.Add(info);
			}
		}
	}
}
