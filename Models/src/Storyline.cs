/*
 * Loads story dialogue from the StoryLines.json config into a name-keyed dictionary. Each
 * storyline is a sequence of snippets, each with an image, a speaker portrait and name, a side of
 * the screen and a line of speech. Start must run before lookups, and Stop empties the table.
 */
using System.Collections.Generic;
using Common;

namespace Models
{
    public class Storyline
    {
        public enum SpeakerPos
        {
            Undefined,
            Left,
            Right,
        }

        public class Snippet
        {
            public string BigImage { get; set; }
            public string SpeakerPortrait { get; set; }
            public string SpeakerName { get; set; }
            public SpeakerPos SpeakerPos { get; set; }
            public string Speech { get; set; }
        }

        public string Name { get; set; }
        public Snippet[] Snippets { get; set; }
    }

    public class StorylineManager : Singleton<StorylineManager>
    {
        private Dictionary<string, Storyline> _storylines;

        public void Start()
        {
            _storylines = Singleton<ConfigManager>.Instance.Get<Dictionary<string, Storyline>>("StoryLines.json");
            foreach (var storyline in _storylines)
            {
                // The dictionary key becomes the storyline's Name, so any name written inside the
                // JSON entry is replaced by its key.
                storyline.Value.Name = storyline.Key;
            }
        }

        public void Stop()
        {
            _storylines.Clear();
        }

        /// <summary>
        /// Returns false with storyline set to null when the name is absent.
        /// </summary>
        public bool GetStorylineByName(string name, out Storyline storyline)
        {
            return _storylines.TryGetValue(name, out storyline);
        }
    }
}
