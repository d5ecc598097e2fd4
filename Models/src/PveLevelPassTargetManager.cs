using System.Collections.Generic;
using Common;

namespace Models
{
    /// <summary>
    /// Loads the pass targets of every PVE level from PveLevelsPassTargets.json, which maps a
    /// level name to the list of its targets.
    /// </summary>
    public class PveLevelPassTargetManager : Singleton<PveLevelPassTargetManager>
    {
        private Dictionary<string, PveLevelPassTarget[]> _targets;

        public void Start()
        {
            _targets = Singleton<ConfigManager>.Instance.Get<Dictionary<string, PveLevelPassTarget[]>>("PveLevelsPassTargets.json");
            // Each target learns the level it belongs to as its Name.
            foreach (var item in _targets)
            {
                foreach (var target in item.Value)
                {
                    target.Name = item.Key;
                }
            }
        }

        public void Stop()
        {
            _targets = null;
        }
    }
}
