/*
 * Contest states in order Registering, Ready, Started; Registering is the zero default.
 */
namespace Models
{
    public enum ContestState
    {
        Registering,
        Ready,
        Started
    }
}
