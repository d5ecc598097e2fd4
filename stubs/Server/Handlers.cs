// Stand-in for the game's servers: the request handlers, one a request, and the in-memory state they answer from.
namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterHandlers()
        {
        }
    }
}
