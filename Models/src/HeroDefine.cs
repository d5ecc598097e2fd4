/*
 * Describes a hero definition read from HeroDefines.json, adding four icon path strings to the
 * base Define.
 */
using Common;

namespace Models
{
    [Define("HeroDefines.json")]
    public class HeroDefine : Define
    {
        public string Icon { get; set; }

        public string CircularIcon { get; set; }
        public string BigIcon { get; set; }
        public string LargeIcon { get; set; }

        /// <summary>
        /// A definition built through this constructor holds empty strings, not null, for any icon
        /// left unset.
        /// </summary>
        public HeroDefine()
        {
            Icon = string.Empty;
            CircularIcon = string.Empty;
            BigIcon = string.Empty;
            LargeIcon = string.Empty;
        }
    }
}
