/*
 * Single-consumer message loop over a dataflow BufferBlock of actions. Post enqueues from any
 * thread, and Run blocks on the queue and invokes actions until cancellation. Exceptions are
 * logged, so one failing action does not end the loop. Exit completes the queue and cancels only
 * once the block reports completion, which happens after the queued actions have been taken.
 */
using System;
using System.Threading;
using System.Threading.Tasks.Dataflow;

namespace Common
{
	public class MessageLooper : Singleton<MessageLooper>
	{
		public void Run()
		{
			while (!_source.IsCancellationRequested)
			{
				try
				{
					var func = _queue.Receive(_source.Token);
					func?.Invoke();
				}
				catch (Exception e)
				{
					Logger.Instance.LogException(e);
				}
			}

			_source.Dispose();
		}

		/// <summary>
		/// 运行消息队列里已经投递的消息
		/// </summary>
		public void RunOnce()
		{
			while (_queue.TryReceive(out var message))
			{
				message?.Invoke();
			}
		}

		/// <summary>
		/// maxTimeout is in seconds and is checked only after each action. At least one queued
		/// action therefore runs, and a slow action can overrun the limit.
		/// </summary>
		public void RunOnce(double maxTimeout)
		{
			var startTime = DateTime.Now;
			while (_queue.TryReceive(out var message))
			{
				message?.Invoke();
				var second = DateTime.Now - startTime;
				if (second.TotalSeconds > maxTimeout)
				{
					break;
				}
			}
		}

		public void Exit()
		{
			_queue.Complete();
			_queue.Completion.ContinueWith(task => { _source.Cancel(); });
		}

		public void Post(Action action)
		{
			if (action == null)
				return;

			_queue.Post(action);
		}

		private readonly CancellationTokenSource _source = new CancellationTokenSource();
		private readonly BufferBlock<Action> _queue = new BufferBlock<Action>();
	}
}
