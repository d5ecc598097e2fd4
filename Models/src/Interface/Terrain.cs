/*
 * Bit flags starting at one, so no member is zero and default(Terrain) has no name.
 */
using System;

namespace Models.Interface
{
    [Flags]
    public enum Terrain
    {
        Empty = 1 << 0,
        River = 1 << 1,
        Tide = 1 << 2
    }
}
