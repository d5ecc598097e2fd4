// Stand-in for the game's servers: the settings file's shape.
using Live.Models;

namespace Server
{
    public class ServerSettings
    {
        /// <summary>
        /// Ports on 127.0.0.1; 0 takes a free one.
        /// </summary>
        public int HttpPort { get; set; }
        public int GamePort { get; set; }

        /// <summary>
        /// The switches and texts the live config answers; its URLs are filled in to point here.
        /// </summary>
        public ClientConfig ClientConfig { get; set; } = new ClientConfig { IsRunning = true };
    }
}
