// Stand-in for the game's servers: PVE chapters and levels, from the level the player may play to its fight and settle.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>
        /// The first level of the first chapter: the latest level a new player may play.
        /// </summary>
        private string FirstPveLevelName()
        {
            return (Config.Get("PVEChapters.json") as JArray)?.FirstOrDefault()?["LevelNames"]?.FirstOrDefault()?.ToString() ?? string.Empty;
        }
    }
}
