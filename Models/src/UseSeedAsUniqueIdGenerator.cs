/*
 * An IUniqueIdGenerator that returns the seed unchanged as the id; Default is a shared instance.
 */
namespace Models
{
    public class UseSeedAsUniqueIdGenerator : IUniqueIdGenerator
    {
        public static UseSeedAsUniqueIdGenerator Default { get; } = new UseSeedAsUniqueIdGenerator();

        public long GetId(long seed)
        {
            return seed;
        }
    }
}
