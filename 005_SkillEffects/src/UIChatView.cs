/// <summary>
/// The chat screen, opened by name with the channel to show: the world channel from the lobby, a
/// private chat with a friend from the player info view, the room channel from the room view.
/// </summary>
public class UIChatView : UIBaseView
{
    public const string VIEW_NAME = "UIChatView";

    /// <summary>
    /// The channel the view shows.
    /// </summary>
    public enum ChatViewType
    {
        cvtWorld,
        cvtFriend,
        cvtRoom,
    }

    private ChatViewType _type;

    /// <summary>
    /// The friend's user id for cvtFriend; unused (0) for the other channels.
    /// </summary>
    private long _targetId;

    /// <summary>
    /// Chooses the channel shown, and for a private chat the friend it is with.
    /// </summary>
    public void SetType(ChatViewType type, long targetId)
    {
        _type = type;
        _targetId = targetId;
    }
}
