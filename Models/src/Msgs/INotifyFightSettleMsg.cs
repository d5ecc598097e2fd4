/*
 * Get-only contract for a fight settle notice. It exposes fight-wide results such as the winner
 * union, time, fight id, race record and map, along with flags and a target user id. As an
 * interface, it carries no MessagePack keys of its own.
 */
namespace Models.Msgs
{
    using System;
    
    public interface INotifyFightSettleMsg
    {
        
        int WinnerUnion
        {
            get;
        }
        
        System.TimeSpan SpentTime
        {
            get;
        }
        
        long FightId
        {
            get;
        }
        
        Models.LineGridRace RaceRecord
        {
            get;
        }
        
        bool Quitted
        {
            get;
        }
        
        int TargetUserId
        {
            get;
        }
        
        string MapName
        {
            get;
        }
        
        bool BattleEnded
        {
            get;
        }
    }
}
