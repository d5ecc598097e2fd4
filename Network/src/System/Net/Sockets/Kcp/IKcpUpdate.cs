/*
 * Asynchronous update contract that takes a time and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace System.Net.Sockets.Kcp
{
    public interface IKcpUpdate
    {
        Task Update(DateTime time, CancellationToken token);
    }
}
