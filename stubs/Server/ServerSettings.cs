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

        /// <summary>
        /// The folder zipped into the asset bundles (it holds Config/, Views/...). Empty: the repo's
        /// Assembly-CSharp/Assets/Resource, found by walking up from the server's folder.
        /// </summary>
        public string ResourceDir { get; set; }

        /// <summary>
        /// How long an SMS code stays valid, in seconds (answered as ValidityTime).
        /// </summary>
        public int SmsCodeValiditySeconds { get; set; } = 300;

        /// <summary>
        /// Play time a day for a real-named minor while anti-addiction is on, in seconds.
        /// </summary>
        public int MinorDailyPlaySeconds { get; set; } = 5400;

        /// <summary>
        /// The longest nickname accepted, in characters.
        /// </summary>
        public int MaxNickNameLength { get; set; } = 12;

        /// <summary>
        /// What a new player starts with.
        /// </summary>
        public int NewPlayerCoin { get; set; }
        public int NewPlayerDiamond { get; set; }
    }
}
