/*
 * Fixed at zero, then the four directions Left, Up, Right and Down.
 */
namespace Models.Interface
{
    public enum RiverFlowDirection
    {
        Fixed,
        Left,
        Up,
        Right,
        Down
    }
}
