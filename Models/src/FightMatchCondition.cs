/*
 * Four match-condition categories; Beginner is zero and therefore the default value.
 */
namespace Models
{
    public enum FightMatchCondition
    {
        Beginner,
        NegativeScore,
        Generic,
        Debug
    }
}
