/*
 * Mission reset modes None, Daily and Weekly; None is the default.
 */
namespace Models
{
    public enum MissionResetMode
    {
        None,
        Daily,
        Weekly
    }
}
