/*
 * Recommended player tags; LastPVP is zero and Other is last.
 */
namespace Models
{
    public enum RecommendPlayerTag
    {
        LastPVP,
        Nearby,
        Top,
        Other
    }
}
