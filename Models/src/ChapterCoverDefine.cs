/*
 * Holds a chapter cover definition loaded from ChapterCoverDefines.json: an image and award
 * strings.
 */
using Common;

namespace Models
{
    [Define("ChapterCoverDefines.json")]
    public class ChapterCoverDefine : Define
    {
        public string Image { get; set; }
        public string[] Awards { get; set; }
    }
}
