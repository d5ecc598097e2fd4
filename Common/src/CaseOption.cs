/*
 * Names the two letter cases, lower and upper, that a caller can choose.
 */
namespace Common
{
    public enum CaseOption
    {
        Lower,
        Upper,
    }
}
