/*
 * Holds a loaded line grid, with its size, cell table, rivers, tide and conveyor point pairs, and
 * exposes it through several read-only interfaces. GetCellData bounds-checks lookups, and Random
 * draws from a cached list of distinct cell define names.
 */
using System.Linq;
using Common;
using Models.Interface;

namespace Models
{
    public class LineGridConfig: ILineGridData, IRandomCellDefineName, IRiversData, ITerrainData, ITidesData, IConveyor
    {
        // 行数, 列数
        public int RowCount { get; set; }

        public int ColCount { get; set; }

        public LineCellConfig[,] Cells { get; set; }

        public RiverPath[] Rivers { get; set; }

        public TideData Tide { get; set; }

        public LinePointPair[] ConveyorPoints { get; set; }

        public Models.Interface.IRiverPath[] RiversData
        {
            get
            {
                return Rivers;
            }
        }

        public ITideData TideData
        {
            get
            {
                return Tide;
            }
        }

        private string[] _cellDefineNames;

        private string[] CellDefineNames
        {
            get
            {
                // Built on first use and then cached, so later changes to Cells are not seen; each
                // distinct DefineName appears once, and "Empty" is left out.
                _cellDefineNames ??= (from cell in Cells.Cast<LineCellConfig>()
                    group cell by cell.DefineName
                    into g
                    select g.Key).Where(defineName => defineName != "Empty").ToArray();
                return _cellDefineNames;
            }
        }

        public ILineCellData GetCellData(int row, int col)
        {
            // The bounds come from RowCount and ColCount, not from the array's own size, and a
            // lookup outside them gives null.
            if (row < 0 || row >= RowCount || col < 0 || col >= ColCount)
            {
                return null;
            }

            return Cells[row, col];
        }

        public string Random()
        {
            // Each name is listed once, so a name's chance of being picked does not depend on how
            // many cells use it.
            var index = Common.SafeRandom.Instance.Next(0, CellDefineNames.Length);

            return CellDefineNames[index];
        }
    }
}
