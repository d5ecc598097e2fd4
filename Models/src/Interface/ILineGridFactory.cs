/*
 * Creates a concrete LineGrid from grid data, a cell entity factory and a name.
 */
namespace Models.Interface
{
    public interface ILineGridFactory
    {
        LineGrid Create(ILineGridData config, ILineCellEntityFactory cellEntityFactory, string name);
    }
}
