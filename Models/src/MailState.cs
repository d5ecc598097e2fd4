/*
 * Mail states Unread, Read and HasTaken; Unread is the zero default.
 */
namespace Models
{
    public enum MailState
    {
        Unread,
        Read,
        HasTaken
    }
}
