/*
 * Two level kinds, Normal and Boss; Normal is the zero default.
 */
namespace Models
{
    public enum LevelType
    {
        Normal,     // 普通
        Boss        // Boss
    }
}
