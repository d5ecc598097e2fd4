/*
 * Divides a 2D area into a jagged array of SpaceGridCell objects, one per cell, each with its
 * indexes, a key, its center point and a slot for caller data. GenGrid must run before any lookup,
 * and Clear drops all cells. World positions map to cells through x and z. GetCellIndex clamps
 * into the grid, and GetMinCellIndex, GetMaxCellIndex and GetRect turn a box around a position
 * into a range of cell indexes. IteratorNear visits cells on square rings around a center, either
 * rings 1..near after the center itself or rings beginNear..endNear, and stops once the visitor
 * returns false.
 */
using UnityEngine;
using System;

namespace Common
{
    public class SpaceGridCell
    {
        /// <summary>
        /// X is the column index along x, from 0 to xCount-1; Y is the row along y.
        /// </summary>
        public int X;
    	public int Y;
    	/// <summary>
    	/// Set to X * yCount + Y, so keys run from 0 to xCount*yCount-1, column by column.
    	/// </summary>
    	public int Key;          //唯一标记符，
    	public Vector2 Center;      //方格中心点
        public object UserData;     //预留给用户用的额外数据，比如属性、贴图等
	}

	//SpaceGrid: x,y平面网格
	public class SpaceGrid
	{
        private SpaceGridCell[][] _grid;
		private Vector2 _min;            //网格左下角
		private Vector2 _max;            //网格右上角
		private Vector2 _step;            //每格维度的间隔
		private int _xCount;             //x维度网格的数量
		private int _yCount;             //y维度网格的数量

        public SpaceGrid()
        {
        }

		public void GenGrid(Vector2 min, Vector2 max, Vector2 step)
        {
            Clear();
            _min = min;
            _max = max;
            _step = step;
            if (_step.x > 0)
            {
                // Counts are truncated: a 10 by 5 area with step 2 gives 5 by 2 cells. A step of
                // zero or less makes that axis one cell.
                _xCount = (int)((_max.x - _min.x) / _step.x);
            }
            else
            {
                _xCount = 1;
            }

            if (_step.y > 0)
            {
                _yCount = (int)((_max.y - _min.y) / _step.y);
            }
            else
            {
                _yCount = 1;
            }

            float stepx = _step.x / 2;
            float stepy = _step.y / 2;
            // The outer index is x and the inner index is y, matching GetCell(x, y).
            _grid = new SpaceGridCell[_xCount][];
            for (int i = 0; i < _xCount; ++i)
            {
                _grid[i] = new SpaceGridCell[_yCount];
                for (int j = 0; j < _yCount; ++j)
                {
                    // The center sits half a step in from the cell's lower corner: with min 0 and
                    // step 2, cell 1 has center x 3.
                    float x = _min.x + i * _step.x + stepx;
                    float y = _min.y + j * _step.y + stepy;
                    SpaceGridCell cell = new SpaceGridCell
                    {
                        X = i,
                        Y = j,
                        Key = i * _yCount + j,
                    };
                    cell.Center.x = x;
                    cell.Center.y = y;
                    cell.UserData = null;
                    _grid[i][j] = cell;
                }
            }
        }

		public void Clear()
        {
            _min.x = 0;
            _min.y = 0;
            _max.x = 0;
            _max.y = 0;
            _step.x = 0;
            _step.y = 0;
            _grid = null;
            _xCount = 0;
            _yCount = 0;
        }


		public int GetXCount()
        {
            return _xCount;
        }

        public int GetYCount()
        {
            return _yCount;
        }

        public Vector2 GetMin()
        {
            return _min;
        }

        public Vector2 GetMax()
        {
            return _max;
        }

        public Vector2 GetStep()
        {
            return _step;
        }

        public float GetWidth()
        {
            return _max.x - _min.x;
        }
        public float GetHeight()
        {
            return _max.y - _min.y;
        }

		//GetCell: 返回对应子网格节点的数据
        public SpaceGridCell GetCell(int x, int y)
        {
            // There is no bounds check, so indexes outside the grid throw. Callers check IsValid
            // first, as IteratorNear does.
            return _grid[x][y];
        }

		//isValid: 检查索引值是否合法
		public bool IsValid(int x,int y)
        {
            if (x<0 || x>= _xCount )
            {
                return false;
            }
            if (y<0 || y>= _yCount )
            {
                return false;
            }
            return true;
        }

        public bool IsValid(Vector3 pos)
        {
            // Maps world x and z to cell indexes as GetCellIndex does, but without clamping, so
            // positions outside the area report false.
            Point2 index = new Point2((int)((pos.x - _min.x) / _step.x), (int)((pos.z - _min.y) / _step.y));
            return IsValid(index.x, index.y);
        }

        public Point2 GetCellIndex(Vector3 pos)
        {
            Point2 index = new Point2((int)((pos.x - _min.x) / _step.x), (int)((pos.z - _min.y) / _step.y));
            // Clamps each index into 0..count-1, so any position, even one far outside the area,
            // yields the nearest edge cell.
            if (index.x < 0)
            {
                index.x = 0;
            }
            if (index.x > _xCount - 1)
            {
                index.x = _xCount - 1;
            }
            if (index.y < 0)
            {
                index.y = 0;
            }
            if (index.y > _yCount - 1)
            {
                index.y = _yCount - 1;
            }
            return index;
        }

        public Point2 GetCellIndex(Vector2 pos)
        {
            Point2 index = new Point2((int)((pos.x - _min.x) / _step.x), (int)((pos.y - _min.y) / _step.y));
            if (index.x < 0)
            {
                index.x = 0;
            }
            if (index.x > _xCount - 1)
            {
                index.x = _xCount - 1;
            }
            if (index.y < 0)
            {
                index.y = 0;
            }
            if (index.y > _yCount - 1)
            {
                index.y = _yCount - 1;
            }
            return index;
        }

        public Point2 GetMinCellIndex(Vector3 pos, float halfX, float halfY)
        {
            // Takes the lower corner of the box pos ± half on x and z, raised to the grid's min
            // before the lookup.
            Vector2 newPos = new Vector2(pos.x - halfX, pos.z - halfY);
            if (newPos.x < _min.x)
            {
                newPos.x = _min.x;
            }
            if (newPos.y < _min.y)
            {
                newPos.y = _min.y;
            }
            return GetCellIndex(newPos);
        }

        public Point2 GetMaxCellIndex(Vector3 pos, float halfX, float halfY)
        {
            // Takes the upper corner of the same box. Past max, it is set to one unit below max,
            // and GetCellIndex then clamps the result.
            Vector2 newPos = new Vector2(pos.x + halfX, pos.z + halfY);
            if (newPos.x > _max.x)
            {
                newPos.x = _max.x - 1;
            }
            if (newPos.y > _max.y)
            {
                newPos.y = _max.y - 1;
            }
            return GetCellIndex(newPos);
        }

        public Rect2 GetRect(Vector3 pos, float halfX, float halfY)
        {
            // TopLeft holds the lower cell indexes of the box and BottomRight the upper ones.
            return new Rect2
            {
                TopLeft = GetMinCellIndex(pos, halfX, halfY),
                BottomRight = GetMaxCellIndex(pos, halfX, halfY),
            };
        }

        //遍历指定点周围的环
        public bool IteratorNear(Func<SpaceGridCell, bool> visitor, int x, int y, int near)
        {
            if (!IsValid(x, y))
            {
                return false;
            }
            if (!visitor(GetCell(x, y)))
            {
                return false;
            }
            // For i = 1, a = -1 and a = 1 walk b over -1, 0 and 1, while a = 0 jumps b from -1 to
            // 1, giving the 8 cells around the center. Cells off the grid are skipped without
            // ending the walk.
            for (int i = 1; i < near + 1; ++i)
            {
                int min = 0 - i;
                int max = i + 1;

                for (int a = min; a < max; ++a)
                {
                    int b = min;
                    while (b < max)
                    {
                        Point2 point = new Point2(x + a, y + b);
                        if (IsValid(point.x, point.y))
                        {
                            if (!visitor(GetCell(point.x, point.y)))
                            {
                                return false;
                            }
                        }
                        if (Math.Abs(a) == i)
                        {
                            b += 1;
                        }
                        else
                        {
                            b += 2 * i;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike the overload above, this one does not visit the center first. With beginNear 0,
        /// ring 0 has min 0 and max 1, so only the center is visited, once. Returns false if
        /// beginNear exceeds endNear, if the center is off the grid, or if the visitor stops the
        /// walk.
        /// </summary>
        public bool IteratorNear(Func<SpaceGridCell, bool> visitor, int x, int y, int beginNear, int endNear)
        {
            if (beginNear > endNear)
            {
                return false;
            }

            if (!IsValid(x, y))
            {
                return false;
            }

            for (int i = beginNear; i < endNear + 1; ++i)
            {
                int min = 0 - i;
                int max = i + 1;
                for (int a = min; a < max; ++a)
                {
                    int b = min;
                    while (b < max)
                    {
                        Point2 point = new Point2(x + a, y + b);
                        if (IsValid(point.x, point.y))
                        {
                            if (!visitor(GetCell(point.x, point.y)))
                            {
                                return false;
                            }
                        }
                        if (Math.Abs(a) == i)
                        {
                            b += 1;
                        }
                        else
                        {
                            b += 2 * i;
                        }
                    }
                }
            }

            return true;
        }
    }
}
