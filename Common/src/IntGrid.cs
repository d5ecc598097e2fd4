/*
 * Stores one int per cell of a rectangular grid over a 2D area, kept in a flat row-major array.
 * GenGrid must run first: it sets the bounds and step, works out the cell counts and allocates the
 * array, which Reset and CopyCellValuesTo then read without a null check. Cell reads and writes go
 * through IsValid and GetIndex, so an out-of-range index is ignored on set and reads as 0. World
 * positions map to cells through x and z, and IteratorNear walks square rings of cells outward
 * from a center until the visitor returns false.
 */
using UnityEngine;
using System;

namespace Common
{
    public class IntGrid
    {
        private Vector2 _min;            //空间左下角（起始点）
		private Vector2 _max;            //空间右上角
		private Vector2 _step;            //每小格的维度的间隔
		private int _xCount;            //x维度网格的数量
		private int _yCount;            //y维度网格的数量
		private int[] _cellValues;        //二维数组索引位置保存了一维数组下标的数据

		//GenGrid: 根据用户传入的参数初始化网格划分，生成所有的子网格
		public void GenGrid(Vector2 min, Vector2 max, Vector2 step)
        {
            Clear();
            _min = min;
            _max = max;
            _step = step;
            if(_step.x > 0)
            {
                // Counts are truncated. With min (0,0), max (10,5) and step (2,2), the grid has 5
                // by 2 cells, and the leftover half step in y gets no cell.
                _xCount = (int)((_max.x - _min.x) / _step.x);
            }
            else
            {
                // A step of zero or less makes the whole axis a single cell.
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

            _cellValues = new int[_xCount * _yCount];
            Reset(0);
        }

		//Clear: 清空网格数据，释放内存
		public void Clear()
        {
            _min.x =0;
            _min.y = 0;
            _max.x =0;
            _max.y = 0;
            _step.x = 0;
            _step.y = 0;
            _cellValues = null;
            _xCount = 0;
            _yCount = 0;
        }

		//Reset: 将所有的子网格填充为一个固定值
		public void Reset(int value)
        {
            int len = _cellValues.Length;
            for (int i = 0; i < len; ++i)
            {
                _cellValues[i] = value;
            }
        }

        public void CopyCellValuesTo(IntGrid grid)
        {
            // Copies only when both arrays have the same length; otherwise the target grid is left
            // unchanged.
            if (_cellValues.Length == grid._cellValues.Length)
            {
                Array.Copy(_cellValues, grid._cellValues, _cellValues.Length);
            }
        }

		//GetXCount: 返回设定好的网格划分的x维度上面网格的数量
		public int GetXCount()
        {
            return _xCount;
        }

        //GetYCount: 返回设定好的网格划分的y维度上面网格的数量
        public int GetYCount()
        {
            return _yCount;
        }

        //GetMin: 返回设定好的网格划分的边界的起始点，也就是左下角（起始点）
        public Vector2 GetMin()
        {
            return _min;
        }

        //GetMax: 返回设定好的网格划分的边界的右上角
        public Vector2 GetMax()
        {
            return _max;
        }

        //GetStep: 返回设定好的网格划分每个维度上面最小格的大小，也就是间隔
        public Vector2 GetStep()
        {
            return _step;
        }

        public void SetCellValue(int x, int y, int value)
        {
            if (_cellValues != null && IsValid(x, y))
            {
                int index = GetIndex(x, y);
                _cellValues[index] = value;
            }
        }

		//GetCellValue: 返回对应子网格节点的数据
		public int GetCellValue(int x, int y)
        {
            if (_cellValues != null && IsValid(x, y))
            {
                int index = GetIndex(x, y);
                return _cellValues[index];
            }
            // Out-of-range cells and an unallocated grid both read as 0, so a stored 0 cannot be
            // told apart from a missing cell.
            return 0;
        }
		public float GetWidth()
		{
			return _max.x - _min.x;
		}
		public float GetHeight()
		{
			return _max.y - _min.y;
		}
        /// <summary>
        /// World z feeds the grid's y axis. The cast truncates toward zero, so a coordinate up to
        /// one step below min still gives index 0. The result is not range-checked;
        /// GetCellValue(Vector3) relies on IsValid for that.
        /// </summary>
        public Point2 GetCellIndex(Vector3 pos)
        {
            Point2 index = new Point2();
            if (_step.x > 0)
            {
                index.x = (int)((pos.x - _min.x)/_step.x);
            }
            else
            {
                index.x = 0;
            }
            if (_step.y > 0)
            {
                index.y = (int)((pos.z - _min.y)/_step.y);
            }
            else
            {
                index.y = 0;
            }
            return index;
        }

        public int GetCellValue(Vector3 pos)
        {
            Point2 point = GetCellIndex(pos);
            return GetCellValue(point.x, point.y);
        }

		public bool IsValid(int x,int y)
		{
            if(x < 0 || x >= _xCount)
            {
                return false;
            }

            if(y < 0 || y >= _yCount)
            {
                return false;
            }

            return true;
        }

        public bool IteratorNear(Func<Point2, int, bool> visitor, Point2 centerCell, int near)
        {
            if (!IsValid(centerCell.x, centerCell.y))
            {
                return false;
            }
            if (!visitor(centerCell, GetCellValue(centerCell.x, centerCell.y)))
            {
                return false;
            }
            // Ring i holds the cells whose larger offset from the center is exactly i. For i = 1,
            // x = -1 and x = 1 walk y over -1, 0 and 1, while x = 0 jumps y from -1 straight to 1,
            // giving the 8 surrounding cells. Cells off the grid are skipped without ending the
            // walk.
            for(int i = 1; i < near + 1; ++i)
            {
                int min = 0 - i;
                int max = i + 1;

                for (int x = min; x < max; ++x)
                {
                    int y = min;
                    while (y < max)
                    {
                        Point2 point = new Point2(centerCell.x + x, centerCell.y + y);
                        if (IsValid(point.x, point.y))
                        {
                            if (!visitor(point, GetCellValue(point.x, point.y)))
                            {
                                return false;
                            }
                        }
                        // The outer columns of a ring visit every y. Inner columns visit only the
                        // bottom and top edges.
                        if (Math.Abs(x) == i)
                        {
                            y += 1;
                        }
                        else
                        {
                            y += 2 * i;
                        }
                    }
                }
            }

            return true;
        }

        private int GetIndex(int x, int y)
        {
            // Row-major: with 5 columns, cell (3, 2) is at 2*5+3 = 13.
            return y * _xCount + x;
        }
    }
}
