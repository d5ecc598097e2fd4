/*
 * Notification kinds; the trailing Count equals the number of real kinds, two.
 */
namespace Models
{
    public enum WorldNotificationType
    {
        System,
        Game,
        Count
    }
}
