/*
 * An awaitable auto-reset event. Each Set releases at most one pending waiter, in FIFO order, or,
 * if none waits, stores one signal that the next WaitAsync consumes at once. Waiters and the
 * signal flag share one lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Common
{
	public class AsyncAutoResetEvent
	{
		private static readonly Task _completed = Task.FromResult(true);
		private readonly Queue<Tuple<TaskCompletionSource<bool>, CancellationTokenRegistration>> _waits =
			new Queue<Tuple<TaskCompletionSource<bool>, CancellationTokenRegistration>>();
		private bool _signaled;

		public Task WaitAsync()
		{
			return WaitAsync(CancellationToken.None);
		}

		public Task WaitAsync(CancellationToken cancellationToken)
		{
			lock (_waits)
			{
				if (_signaled)
				{
					_signaled = false;
					return _completed;
				}
				var tcs = new TaskCompletionSource<bool>();
				// Cancellation only completes the task; the entry stays queued until a later Set
				// dequeues it and skips it.
				var ctr = cancellationToken.Register(() => { tcs.TrySetCanceled(); });
				_waits.Enqueue(Tuple.Create(tcs, ctr));
				return tcs.Task;
			}
		}

		public void Set()
		{
			while (true)
			{
				Tuple<TaskCompletionSource<bool>, CancellationTokenRegistration> entry = null;
				lock (_waits)
				{
					if (_waits.Count > 0)
						entry = _waits.Dequeue();
					else if (!_signaled)
						_signaled = true;
				}

				if (entry == null)
					return;

				// The task is completed outside the lock so that continuations running
				// synchronously do not run under it. A false result means that waiter was already
				// canceled, so the loop tries the next one.
				bool released = entry.Item1.TrySetResult(true);
				entry.Item2.Dispose();
				if (released)
					return;
			}
		}
	}
}
