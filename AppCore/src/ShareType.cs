/*
 * Distinguishes an ordinary share from one that lets the recipient join a room.
 */
using Common;
using Models;

namespace AppCore
{
    public enum ShareType
    {
        Normal,
        JoinRoom
    }
}
