/*
 * Names DropDefines.json as the source for these definitions, each holding a set of drop schemes.
 */
using Common;

namespace Models
{
    [Define("DropDefines.json")]
    public class DropDefine : Define
    {
        public DropScheme[] Schemes { get; set; }
    }
}
