using Common;
using Newtonsoft.Json.Linq;

namespace Models
{
    /// <summary>
    /// Loads the friend relation tables, FriendEvolutions.json and FriendPhylogenyMatrix.json.
    /// Nothing in the client reads them yet, so they are kept as loaded, without a row type.
    /// </summary>
    public class FriendEvolutionManager : Singleton<FriendEvolutionManager>
    {
        private JToken _evolutions;
        private JToken _phylogenyMatrix;

        public void Start()
        {
            _evolutions = Singleton<ConfigManager>.Instance.Get("FriendEvolutions.json");
            _phylogenyMatrix = Singleton<ConfigManager>.Instance.Get("FriendPhylogenyMatrix.json");
        }

        public void Stop()
        {
            _evolutions = null;
            _phylogenyMatrix = null;
        }
    }
}
