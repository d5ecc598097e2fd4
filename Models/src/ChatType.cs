/*
 * Bit flags for chat channels so several can be combined; Unkown, zero, means none set.
 */
using System;

namespace Models
{
    [Flags]
    public enum ChatType
    {
        Unkown = 0,
        Player = 1,
        Room = 2,
        World = 4,
        Family = 8,
        Fight = 16
    }
}
