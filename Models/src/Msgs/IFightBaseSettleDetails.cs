/*
 * Get-only base shared by both settle-detail interfaces, holding a user id, a dropped box define
 * name and a Models.PlayerInfo.
 */
namespace Models.Msgs
{
    
    public interface IFightBaseSettleDetails
    {
        
        int UserId
        {
            get;
        }
        
        string DroppedBoxDefineName
        {
            get;
        }
        
        Models.PlayerInfo PlayerInfo
        {
            get;
        }
    }
}
