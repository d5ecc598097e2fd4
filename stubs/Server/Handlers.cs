// Stand-in for the game's servers: the request handlers, one a request, and the in-memory state they answer from.
namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>
        /// Each feature's handlers live in their own file (AccountHandlers.cs, PlayerHandlers.cs, ...).
        /// </summary>
        private void RegisterHandlers()
        {
            RegisterAccountHandlers();
            RegisterPlayerHandlers();
            RegisterProgressHandlers();
            RegisterChatHandlers();
            RegisterMessageBoardHandlers();
            RegisterProfileHandlers();
            RegisterShopHandlers();
            RegisterFamilyHandlers();
            RegisterFriendHandlers();
            RegisterRoomHandlers();
            RegisterFightHandlers();
            RegisterRankHandlers();
            RegisterGuideHandlers();
            RegisterPveHandlers();
        }
    }
}
