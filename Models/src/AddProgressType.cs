/*
 * Four progress triggers; None is zero and is what an unset value holds.
 */
namespace Models
{
    public enum AddProgressType
    {
        None,
        OpenView,
        SendWorldChatMsg,
        BindAccount
    }
}
