/*
 * Adds an extension that, on Windows only, sends one IOControl to the socket with a code built
 * from the IN flag, vendor bits and 12, plus a single false byte; on other platforms it does
 * nothing.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Network
{
    public static class SocketExtensions
    {
        public static void DisableCloseConnectionException(this Socket socket)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                int IOC_IN = unchecked((int)0x80000000);
                uint IOC_VENDOR = 0x18000000;
                uint optionCode = (uint)IOC_IN | IOC_VENDOR | 12;
                socket.IOControl((int)optionCode, new byte[] { System.Convert.ToByte(false) }, null);
            }
        }
    }
}
