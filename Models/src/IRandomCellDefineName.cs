/*
 * Exposes a single method, Random, which returns a cell define name string.
 */
namespace Models
{
    public interface IRandomCellDefineName
    {
        string Random();
    }
}
