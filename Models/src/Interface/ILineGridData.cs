/*
 * Read-only grid dimensions plus cell data lookup by row and column.
 */
namespace Models.Interface
{
   
    public interface ILineGridData
    {
        int RowCount { get; }
        int ColCount { get; }

        ILineCellData GetCellData(int row, int col);
    }
}
