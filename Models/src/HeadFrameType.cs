/*
 * Head frame source categories; Consume is zero and Other is the last member.
 */
namespace Models
{
    public enum HeadFrameType
    {
        Consume,
        Rank,
        Achievement,
        Activity,
        Other
    }
}
