/*
 * Read-only contest settle view that extends the base settle details with get-only ints and a
 * TimeSpan. Unlike IFightSettleDetails, it adds ContestScore and leaves out the union-wide counts,
 * the battle-state flags and the race record.
 */
namespace Models.Msgs
{
    using System;
    
    public interface IContestSettleDetails : Models.Msgs.IFightBaseSettleDetails
    {
        
        int Union
        {
            get;
        }
        
        int Ranking
        {
            get;
        }
        
        int Score
        {
            get;
        }
        
        int ContestScore
        {
            get;
        }
        
        int PersonalErasedCellsCount
        {
            get;
        }
        
        int MaxComboCount
        {
            get;
        }
        
        System.TimeSpan SpentTime
        {
            get;
        }
    }
}
