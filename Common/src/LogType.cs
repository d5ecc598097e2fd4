/*
 * Severity of a single log message: info, error or warning.
 */
namespace Common
{
    public enum LogType
    {
        Info,
        Error,
        Warning
    }
}
