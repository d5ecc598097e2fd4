/*
 * A river's flow interval and the array of LinePoints forming its path.
 */
namespace Models.Interface
{
    public interface IRiverPath
    {
        int FLowInterval { get; }
        LinePoint[] Path { get; }
    }
}
