/*
 * Holds a chapter element definition loaded from ChapterElementDefines.json: cover, image and
 * obtaining-description text.
 */
using Common;

namespace Models
{
    [Define("ChapterElementDefines.json")]
    public class ChapterElementDefine : Define
    {
        public string Cover { get; set; }
        public string Image { get; set; }
        public string ObtainingDescription { get; set; }
    }
}
