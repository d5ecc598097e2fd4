/*
 * Holds a buff definition loaded from BuffDefines.json: its icon, duration and overlap flag.
 */
using Common;

namespace Models
{
    [Define("BuffDefines.json")]
    public class BuffDefine : Define
    {
        public string Icon { get; set; }
        public int Duration { get; set; }
        public bool IsDurationOverlapped { get; set; }
    }
}
