/*
 * Describes a line card record from LineCardDefines.json: icon, Bgp, sprite atlas, switch effect
 * and transition sprite names.
 */
using Common;
using MessagePack;

namespace Models
{
    [Common.DefineAttribute("LineCardDefines.json")]
    public class LineCardDefine:Define
    {
        public string Icon { get; set; }
        public string Bgp { get; set; }
        public string SpriteAtlas { get; set; }
        public string SwitchEffect { get; set; }
        public string[] TransitionSprites { get; set; }

        /// <summary>
        /// Icon starts as an empty string; the other strings stay null until set.
        /// </summary>
        public LineCardDefine()
        {
            Icon = string.Empty;
        }
    }
}
