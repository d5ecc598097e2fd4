/*
 * Loads named spawner configs from PveLineCellSpawners.json on Start and builds initialized
 * spawners from them on request. Stop drops the table, so CreateCellSpawner works only between
 * Start and Stop.
 */
using System.Collections.Generic;
using Common;

namespace Models
{
    public class PveLineCellSpawnerManager : Singleton<PveLineCellSpawnerManager>
    {
        private Dictionary<string, PveLineCellSpawnerConfig> _config;

        public void Start()
        {
            _config = ConfigManager.Instance.Get<Dictionary<string, PveLineCellSpawnerConfig>>("PveLineCellSpawners.json");
            foreach (var item in _config)
            {
                item.Value.Name = item.Key;
            }
        }

        public void Stop()
        {
            _config.Clear();
            _config = null;
        }

        public PveLineCellSpawner CreateCellSpawner(string name)
        {
            PveLineCellSpawner cellSpawner = null;
            // An unknown name returns null rather than throwing, so callers must check.
            if (_config.TryGetValue(name, out var value))
            {
                cellSpawner = new PveLineCellSpawner();
                cellSpawner.Init(value);
            }
            return cellSpawner;
        }
    }
}
