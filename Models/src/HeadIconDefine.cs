/*
 * Describes a head icon record from HeadIconDefines.json, holding only an icon name.
 */
using Common;
using MessagePack;

namespace Models
{
    [DefineAttribute("HeadIconDefines.json")]
    public class HeadIconDefine : Define
    {
        public string Icon { get; set; }
    }
}
