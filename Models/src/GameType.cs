/*
 * Two game types, PVP and PVE; PVP is the zero default.
 */
namespace Models
{
    public enum GameType
    {
        PVP,
        PVE
    }
}
