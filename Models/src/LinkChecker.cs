/*
 * Decides whether two grid cells can be joined by straight, axis-aligned segments through
 * unblocked cells, with at most three segments under the default lines of 3, and records the
 * path's points. The Check overloads take entities, points or an id pair and first test whether
 * the pair may connect at all, through IsPair or CanConnectWith. They then clear the caller's
 * corners list and run TryLink. TryLink tries a direct line, then the two one-turn paths, then
 * walks outward from the start and recurses from each free cell with one segment fewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Interface;

namespace Models
{
    public static class LinkChecker
    {
        /// <summary>
        /// True when every cell strictly between the two columns on firstCell's row is unblocked.
        /// The endpoints are not tested, so adjacent columns (count 0) pass at once. Only
        /// firstCell's row is read, so both points must share it.
        /// </summary>
        private static bool HorizontalCheck(in ILineGrid gridData, in LinePoint firstCell, in LinePoint secondCell)
        {
            int count = Math.Abs(firstCell.Col - secondCell.Col) - 1;
            int col = Math.Min(firstCell.Col, secondCell.Col) + 1;
            for (int i = 0; i < count; i++)
            {
                if (gridData.GetCell(firstCell.Row, col + i).IsBlock)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Column counterpart of HorizontalCheck: scans the cells strictly between the two rows
        /// along firstCell's column and ignores cell2's column.
        /// </summary>
        private static bool VerticalCheck(in ILineGrid gridData, in LinePoint firstCell, in LinePoint cell2)
        {
            int count = Math.Abs(firstCell.Row - cell2.Row) - 1;
            int row = Math.Min(firstCell.Row, cell2.Row) + 1;
            for (int i = 0; i < count; i++)
            {
                if (gridData.GetCell(row + i, firstCell.Col).IsBlock)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds points to corners only on success, so a false result leaves the list as it was. The
        /// outward walk below runs only while lines is at least 3 and passes lines - 1 down. With
        /// lines = 3 the inner call gets 2 and can add only a straight line or one turn, which
        /// gives at most three segments.
        /// </summary>
        private static bool TryLink(in ILineGrid gridData, in LinePoint firstCell, in LinePoint secondCell,
            List<LinePoint> corners, int lines = 3)
        {
            bool isSameRow = firstCell.Row == secondCell.Row;
            bool isSameCol = firstCell.Col == secondCell.Col;

            // 相同格子
            if (isSameRow && isSameCol)
            {
                return false;
            }

            // 同行处理
            if (isSameRow && HorizontalCheck(in gridData, in firstCell, in secondCell))
            {
                corners.Add(firstCell);
                corners.Add(secondCell);
                return true;
            }

            // 同列处理
            if (isSameCol && VerticalCheck(in gridData, in firstCell, in secondCell))
            {
                corners.Add(firstCell);
                corners.Add(secondCell);
                return true;
            }

            // 不在同行同列的处理
            if (!isSameRow && !isSameCol)
            {
                // First one-turn path, with its corner at (secondCell.Row, firstCell.Col): a
                // vertical leg on firstCell's column, then a horizontal leg on secondCell's row.
                // The corner is tested on its own because both checks skip their endpoints. For
                // example, first (1,1) and second (3,4) give the corner (3,1).
                LinePoint mid = new LinePoint(secondCell.Row, firstCell.Col);
                if (!gridData.GetCell(mid).IsBlock && VerticalCheck(in gridData, in mid, in firstCell) &&
                    HorizontalCheck(in gridData, in mid, in secondCell))
                {
                    corners.Add(firstCell);
                    corners.Add(mid);
                    corners.Add(secondCell);
                    return true;
                }

                // Second one-turn path, with its corner at (firstCell.Row, secondCell.Col): a
                // horizontal leg on firstCell's row, then a vertical leg on secondCell's column.
                mid = new LinePoint(firstCell.Row, secondCell.Col);
                if (!gridData.GetCell(mid).IsBlock && VerticalCheck(in gridData, in mid, in secondCell) &&
                    HorizontalCheck(in gridData, in mid, in firstCell))
                {
                    corners.Add(firstCell);
                    corners.Add(mid);
                    corners.Add(secondCell);
                    return true;
                }
            }

            // 剩余线段不足则退出
            if (lines < 3)
            {
                return false;
            }

            lines--;

            // 左寻路
            ILineCell cachedCell = gridData.GetCell(firstCell.Row, secondCell.Col);

            for (int col = firstCell.Col - 1; col >= 0; col--)
            {
                var nextCellPoint = new LinePoint(firstCell.Row, col);
                ILineCell nextCell = gridData.GetCell(nextCellPoint);

                if (nextCell.IsBlock)
                {
                    break;
                }

                // This is a check for the same cell object, not a comparison of coordinates.
                if (nextCell == cachedCell)
                {
                    continue;
                }

                // On success the inner call has filled corners from nextCellPoint to secondCell.
                // Putting firstCell at the front makes the list start at the start cell, e.g.
                // [first, next, mid, second].
                if (TryLink(in gridData, in nextCellPoint, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            // 右寻路
            for (int col = firstCell.Col + 1; col < gridData.ColCount; col++)
            {
                var nextCellPoint = new LinePoint(firstCell.Row, col);
                ILineCell nextCell = gridData.GetCell(nextCellPoint);

                if (nextCell.IsBlock)
                {
                    break;
                }

                if (nextCell == cachedCell)
                {
                    continue;
                }

                if (TryLink(in gridData, in nextCellPoint, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            // 下寻路
            cachedCell = gridData.GetCell(secondCell.Row, firstCell.Col);

            for (int row = firstCell.Row + 1; row < gridData.RowCount; row++)
            {
                var nextCellPoint = new LinePoint(row, firstCell.Col);
                ILineCell nextCell = gridData.GetCell(nextCellPoint);

                if (nextCell.IsBlock)
                {
                    break;
                }

                if (nextCell == cachedCell)
                {
                    continue;
                }

                if (TryLink(in gridData, in nextCellPoint, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            // 上寻路
            for (int row = firstCell.Row - 1; row >= 0; row--)
            {
                var nextCellPoint = new LinePoint(row, firstCell.Col);
                ILineCell nextCell = gridData.GetCell(nextCellPoint);

                if (nextCell.IsBlock)
                {
                    break;
                }

                if (nextCell == cachedCell)
                {
                    continue;
                }

                if (TryLink(in gridData, in nextCellPoint, in secondCell, corners, lines))
                {
                    corners.Insert(0, firstCell);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decides from the cells' connect methods whether two choosable cells may match, before
        /// any path search. None on either side refuses even against Any because it is tested
        /// first. After that, Any on either side accepts, so Any with OnlyDefineName matches
        /// whatever the names are.
        /// </summary>
        public static bool IsPair(ILineCell startCell, ILineCell endCell)
        {
            if (!startCell.Choosable || !endCell.Choosable)
            {
                return false;
            }

            if (startCell.CellConnectMethod == LineCellConnectMethod.None ||
                endCell.CellConnectMethod == LineCellConnectMethod.None)
            {
                return false;
            }

            if (startCell.CellConnectMethod == LineCellConnectMethod.Any ||
                endCell.CellConnectMethod == LineCellConnectMethod.Any)
            {
                return true;
            }

            if (startCell.CellConnectMethod != endCell.CellConnectMethod)
            {
                return false;
            }

            // By this point both cells share one method, so each case compares only the fields
            // that method names.
            switch (startCell.CellConnectMethod)
            {
                case LineCellConnectMethod.OnlyDefineName:
                {
                    if (startCell.DefineName != endCell.DefineName)
                    {
                        return false;
                    }

                    break;
                }
                case LineCellConnectMethod.OnlyCardDefineName:
                {
                    if (startCell.CardDefineName != endCell.CardDefineName)
                    {
                        return false;
                    }

                    break;
                }
                case LineCellConnectMethod.DefineNameAndCardDefineName:
                {
                    if (startCell.DefineName != endCell.DefineName || startCell.CardDefineName != endCell.CardDefineName
                    )
                    {
                        return false;
                    }

                    break;
                }
                default:
                {
                    return false;
                }
            }

            return true;
        }

        #region 格子线段检查

        /// <summary>
        /// Entity entry point that returns a code rather than a bool: 15012 when either entity is
        /// null, CanConnectWith's nonzero code when the entities refuse each other, 15015 when no
        /// path exists, and 0 on success.
        /// </summary>
        public static int Check(in ILineGrid gridData, in BaseLineCellEntity startCellEntity,
            in BaseLineCellEntity endCellEntity,
            List<LinePoint> corners, int lines = 3)
        {
            if (startCellEntity == null)
            {
                return 15012;
            }

            if (endCellEntity == null)
            {
                return 15012;
            }

            // 格子不可连
            int error = startCellEntity.CanConnectWith(endCellEntity);

            if (error != 0)
            {
                return error;
            }

            // Cleared only after the early returns, so on those codes corners still holds what the
            // caller left in it. After clearing, a failed search leaves it empty.
            corners.Clear();

            LinePoint startPoint = startCellEntity.LineCellData.LinePoint;
            LinePoint endPoint = endCellEntity.LineCellData.LinePoint;

            return TryLink(in gridData, in startPoint, in endPoint, corners, lines) ? 0 : 15015;
        }

        /// <summary>
        /// Shared by the point and id overloads: null cells or an IsPair refusal give false before
        /// corners is cleared.
        /// </summary>
        private static bool Check(in ILineGrid gridData, in ILineCell startCell, in ILineCell endCell,
            List<LinePoint> corners, int lines = 3)
        {
            if (startCell == null)
            {
                return false;
            }

            if (endCell == null)
            {
                return false;
            }

            // 格子不可连
            if (!IsPair(startCell, endCell))
            {
                return false;
            }

            corners.Clear();

            LinePoint startPoint = startCell.LinePoint;
            LinePoint endPoint = endCell.LinePoint;

            return TryLink(in gridData, in startPoint, in endPoint, corners, lines);
        }

        /// <summary>
        /// Looks up both cells by grid position and hands them to the cell overload.
        /// </summary>
        public static bool Check(in ILineGrid gridData, in LinePoint startPoint, in LinePoint endPoint,
            List<LinePoint> corners, int lines = 3)
        {
            ILineCell startCell = gridData.GetCell(startPoint);
            ILineCell endCell = gridData.GetCell(endPoint);

            return Check(in gridData, in startCell, in endCell, corners, lines);
        }

        /// <summary>
        /// Same as the point overload, but it finds the cells by the pair's start and end ids.
        /// </summary>
        public static bool Check(in ILineGrid gridData, in EntityIdPair pair, List<LinePoint> corners, int lines = 3)
        {
            ILineCell startCell = gridData.GetCell(pair.StartCellId);
            ILineCell endCell = gridData.GetCell(pair.EndCellId);

            return Check(in gridData, in startCell, in endCell, corners, lines);
        }

        #endregion
    }
}
