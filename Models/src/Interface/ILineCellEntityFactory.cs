/*
 * Builds a BaseLineCellEntity from cell data and the grid it belongs to.
 */
namespace Models.Interface
{
    public interface ILineCellEntityFactory
    {
        BaseLineCellEntity Create(ILineCell entityData, ILineGrid lineGrid);
    }
}
