/*
 * Grid file difficulty grades; Undefined at zero, then Easy, Middling, Hard.
 */
namespace Models
{
    public enum LineGridFileDifficulty
    {
        Undefined,
        Easy,
        Middling,
        Hard
    }
}
