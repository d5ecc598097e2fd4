/*
 * Lets an await stop waiting on a task once a token is cancelled, by racing the task against a
 * TaskCompletionSource that the token's registration completes. The registration is disposed when
 * either side finishes. After cancellation the original task keeps running; only the wait ends,
 * with OperationCanceledException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common
{
    public static class TaskExtensions
    {
        public async static Task WithCancellation(this Task task, CancellationToken token)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (token.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
            {
                if (task != await Task.WhenAny(task, tcs.Task))
                {
                    throw new OperationCanceledException(token);
                }
            }
        }

        public async static Task<T> WithCancellation<T>(this Task<T> task, CancellationToken token)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (token.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
            {
                if (task != await Task.WhenAny(task, tcs.Task))
                {
                    throw new OperationCanceledException(token);
                }
            }
            return task.Result;
        }
    }
}
