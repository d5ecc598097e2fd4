/*
 * Loads a catalog of head icons, keyed by name, from the HeadIcons.json config and offers lookup
 * by name and random picks. Start must run first, because HeadIcons stays null until it does.
 */
using Common;
using System.Collections.Generic;

namespace Models
{
    public class HeadIcon
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }

    public class HeadIconLibrary : Singleton<HeadIconLibrary>
    {
        public SortedList<string, HeadIcon> HeadIcons { get; private set; }

        public void Start()
        {
            HeadIcons = ConfigManager.Instance.Get<SortedList<string, HeadIcon>>("HeadIcons.json");
            // Each icon's Name is copied from its dictionary key, so it always matches the key it
            // is stored under.
            foreach (var head in HeadIcons)
                head.Value.Name = head.Key;
        }
        public void Stop()
        {

        }

        public HeadIcon GetHeadIconByName(string name)
        {
            HeadIcon head;
            // Returns null for an unknown name instead of throwing.
            return HeadIcons.TryGetValue(name, out head) ? head : null;
        }

        public HeadIcon RandHeadIcon()
        {
            // Picks by position in the sorted values, with the index drawn from 0 up to Count.
            return HeadIcons.Values[SafeRandom.Instance.Next(0, HeadIcons.Count)];
        }
    }
}
