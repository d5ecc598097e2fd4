/*
 * Bit flags selecting console output, file output, or both (All).
 */
namespace Common
{
    [System.Flags]
    public enum LogTarget
    {
        All = Console | File,
        Console = 1 << 0,
        File = 1 << 1,
    }
}
