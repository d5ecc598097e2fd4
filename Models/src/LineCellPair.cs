/*
 * Plain pair of start and end cells, with no MessagePack attributes, unlike LinePointPair.
 */
using Models.Interface;
namespace Models
{
    public struct LineCellPair
    {
        public ILineCell StartCell;
        public ILineCell EndCell;
    }
}
