/*
 * Global slot for the IServerTimestamp implementation; it stays null until something assigns it.
 */
namespace Common
{
    public static class ServerTimestamp
    {
        public static IServerTimestamp Instance { get; set; }
    }
}
