/*
 * Room seat states Empty, NotReady and Ready; Empty is the default.
 */
namespace Models
{
    public enum RoomMemberState
    {
        Empty,
        NotReady,
        Ready
    }
}
