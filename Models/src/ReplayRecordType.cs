/*
 * Kinds of replay entries, from PlayerEnterGame at zero to BattleOver.
 */
namespace Models
{
    public enum ReplayRecordType
    {
        PlayerEnterGame,
        CellDestroyed,
        CellReborn,
        ConnectLineCell,
        FireSkill,
        FireSkillZhaDan,
        GridCellPosChanged,
        BattleOver
    }
}
