/*
 * Read-only fight settle view built on the base settle details. It adds union and personal counts,
 * a spent time, flags for how the fight ended and a personal race record. As an interface, it
 * fixes only get accessors, so implementers decide how each value is computed.
 */
namespace Models.Msgs
{
    using System;
    
    public interface IFightSettleDetails : Models.Msgs.IFightBaseSettleDetails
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
        
        int UnionErasedCellsCount
        {
            get;
        }
        
        /// <summary>
        /// PersonalErasedCellsCount sits beside UnionErasedCellsCount; the interface sets no
        /// relation between the two counts.
        /// </summary>
        int PersonalErasedCellsCount
        {
            get;
        }
        
        int ValidCellsMaxCount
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
        
        bool CompletedBattle
        {
            get;
        }
        
        bool Escaped
        {
            get;
        }
        
        bool UnerasedAllCells
        {
            get;
        }
        
        /// <summary>
        /// Returns a Models.PersonalLineGridRace, unlike the shared Models.LineGridRace that
        /// INotifyFightSettleMsg exposes.
        /// </summary>
        Models.PersonalLineGridRace PersonalRaceRecord
        {
            get;
        }
    }
}
