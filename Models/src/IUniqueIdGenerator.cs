/*
 * Produces a long id from a long seed through GetId.
 */
namespace Models
{
    public interface IUniqueIdGenerator
    {
        long GetId(long seed);
    }
}
