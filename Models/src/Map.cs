/*
 * Loads map settings from Maps.json into a name-keyed registry and answers lookups from it.
 * LoadMaps reads the file as a dictionary of JSON objects. It first folds each entry that names a
 * parent under "Extend" onto that parent's values. Then, for every type that
 * AttributeHelper.Foreach reports with MapAttribute, it turns each entry whose "Type" equals that
 * type's name into an instance of it. Start must run before GetMapByName can find anything, and
 * Stop empties the registry again.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Models
{
    [Map]
    public class Map
    {
        public string Name { get; set; }
        public MapUsage Usage { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Bgm { get; set; }
        public string Controller { get; set; }
        public bool Enabled { get; set; }
        public bool Reused { get; set; }
        public int MaxPlayerCount { get; set; }
        public GameType GameType { get; set; }
        public GameMode GameMode { get; set; }
        public string RoomScheme { get; set; }
        public string PVELevelName { get; set; }
        /// <summary>
        /// Looked up on every read, not stored, so it reflects whatever PVEChapterManager holds for
        /// PVELevelName at that moment.
        /// </summary>
        public PVELevel PVELevel{ get { return Singleton<PVEChapterManager>.Instance.GetLevelByName(PVELevelName); } }
        public int ComboCountDownSecond { get; set; }
        public int SecondsLimit { get; set; }
        public bool IsTeamMode { get; set; }
        public int WinnerExp { get; set; }
        public int LoserExp { get; set; }
        public bool IsPropsMode { get; set; }
        public string[] LineGridFile { get; set; }
        public string[] LineCards { get; set; }
        public int DuplicatedCardMaxPair { get; set; }        
        public bool SupplyRobotsInRoom { get; set; }
        public int RobotThinkInterval { get; set; }
        public int RobotThinkTimes { get; set; }
        public string[] AdditionalSkills { get; set; }
        public int EnableHuntTimeSeconds { get; set; }
        public int LastStandFirstAttackCombo { get; set; }
        public int LastStandAttackComboInterval { get; set; }
        public int LastStandBaseAttackForce { get; set; }
        public string LastStandPreAttackCellDefineName { get; set; }
        public string LastStandAttackCellDefineName { get; set; }
        public float LastStandMaxATKAddition { get; set; }
        public float LastStandMaxAttackedHurt { get; set; }
        public long EnableLastStandModeSpawnerTime { get; set; }
        public LastStandModeSpawner[] LastStandModeSpawner { get; set; }
        public float ComboATKAddition { get; set; }
        public float DefeatATKAddition { get; set; }
        public float DefeatRewardATKAddition { get; set; }
        public float CounterATKAddition { get; set; }
        public SurvivalATKAddition[] SurvivalATKAdditions { get; set; }
        public float EraseAllATKAddition { get; set; }
        public float EraseAllAttackCellATKAddition { get; set; }
        public string[] AssistSkills { get; set; }
        public string[] AttackSkills { get; set; }
        public int RandomSkillStartTime { get; set; }
        public int RandomSkillInterval { get; set; }
    }
    
    /// <summary>
    /// Marks the classes LoadMaps may build entries as; Map itself carries it, so entries whose
    /// "Type" is "Map" become plain Map objects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MapAttribute : Attribute
    {
        
    }
    
    public class MapManager : Singleton<MapManager>
    {
        /// <summary>
        /// Hands out the live internal dictionary, so changes made through it change the registry
        /// itself.
        /// </summary>
        public IDictionary<string, Map> Maps { get { return _maps; } }
        
        public void Start()
        {
            LoadMaps();
        }
        
        public void Stop()
        {
            _maps.Clear();
        }
        
        public Map GetMapByName(string name)
        {
            Map map;
            // The null check matters because Dictionary.TryGetValue throws on a null key; an
            // unknown name returns null instead of throwing.
            if (name != null && _maps.TryGetValue(name, out map))
            {
                return map;
            }
            
            return null;
        }
        
        private void LoadMaps()
        {
            // Clearing first lets Start run again without Add failing on keys that are already
            // loaded.
            _maps.Clear();
            
            var jmaps = Singleton<ConfigManager>.Instance.Get<Dictionary<string, Newtonsoft.Json.Linq.JObject>>("Maps.json");
            
            // 合并继承的
            foreach (var kv in jmaps)
            {
                var jobj = kv.Value;
                var jobjExtend = jobj["Extend"];
                Newtonsoft.Json.Linq.JObject jobjExtended;
                // An Extend that names a missing key is ignored. Entries are changed in place, so
                // a parent already merged earlier in this loop passes on what it inherited.
                if (jobjExtend != null && jmaps.TryGetValue((string)jobjExtend, out jobjExtended))
                {
                    // The parent is cloned so its own entry stays unchanged. Merging the child
                    // onto the clone lets child values win, and merging that back into jobj stores
                    // the result in the dictionary entry. For example, parent {MaxPlayerCount: 4,
                    // LineCards: [a, b]} and child {LineCards: [c]} leave the child with
                    // MaxPlayerCount 4 and LineCards [c].
                    var jobjCloned = jobjExtended.DeepClone() as Newtonsoft.Json.Linq.JObject;
                    jobjCloned.Merge(jobj, _jsonMergeSettings);
                    jobj.Merge(jobjCloned, _jsonMergeSettings);
                }
            }
            
            AttributeHelper.Foreach<MapAttribute>((attribute, type) => {
                foreach (var kv in jmaps)
                {
                    var jobj = kv.Value;
                    // Matching uses the short class name; an entry without a "Type" matches no
                    // class and is never loaded.
                    if ((string)jobj["Type"] == type.Name)
                    {
                        var map = jobj.ToObject(type) as Map;
                        // Name comes from the dictionary key and overrides any Name written in the
                        // JSON; Add throws if two attributed classes with the same name claim the
                        // same key.
                        map.Name = kv.Key;
                        _maps.Add(kv.Key, map);
                    }
                }
                    
                return true;
            });
        }
        
        private readonly Dictionary<string, Map> _maps = new Dictionary<string, Map>();
        /// <summary>
        /// Replace makes a child's array take the place of the parent's array instead of being
        /// combined with it.
        /// </summary>
        private readonly Newtonsoft.Json.Linq.JsonMergeSettings _jsonMergeSettings = new Newtonsoft.Json.Linq.JsonMergeSettings { MergeArrayHandling = Newtonsoft.Json.Linq.MergeArrayHandling.Replace };
    }
}
