/*
 * A definition entry, tied through Define to LineGridFileDefines.json, describing one grid file's
 * preview, difficulty and modes.
 */
using Common;

namespace Models
{
    [Define("LineGridFileDefines.json")]
    public class LineGridFileDefine: Define
    {
        public string FileName { get; set; }

        public string PreviewImage { get; set; }

        public LineGridFileDifficulty Difficulty { get; set; }

        public GameMode[] GameModes { get; set; }
    }
}
