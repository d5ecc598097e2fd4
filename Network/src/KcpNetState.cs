/*
 * Connection states for a KCP client, from disconnected through connecting to connected.
 */
namespace Network
{
    public enum KcpNetState
    {
        Disconnected,
        Connecting,
        Connceted,
    }
}
