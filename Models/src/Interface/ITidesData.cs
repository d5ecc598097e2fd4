/*
 * Wraps a single ITideData, unlike IRiversData, which holds an array.
 */
namespace Models.Interface
{
    public interface ITidesData
    {
        ITideData TideData { get; }
    }
}
