/*
 * Tells a dataflow block to accept no more input, then blocks the caller until it finishes. A
 * faulted or canceled completion is swallowed, so the call returns either way.
 */
using System.Threading.Tasks.Dataflow;

namespace Common
{
    public static class IDataflowBlockExtensions
    {
        public static void WaitComplete(this IDataflowBlock dataflowBlock)
        {
            dataflowBlock.Complete();
            try
            {
                dataflowBlock.Completion.Wait();
            }
            catch
            {
            }
        }
    }
}
