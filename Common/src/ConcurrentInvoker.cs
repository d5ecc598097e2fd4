/*
 * Starts several callback-style actions one after another and fires allCompleted once all of them
 * have reported completion. Each action receives a completion callback; the overloads differ only
 * in how many arguments that callback carries and passes on.
 */
using System;

namespace Common
{
	public static class ConcurrentInvoker
	{
		public static void Invoke(Func<bool> onceCompleted, Action allCompleted, params Action<Action>[] actions)
		{
			// Every callback shares this captured countdown. A completion that onceCompleted
			// rejects is not counted, and each accepted call counts once. allCompleted gets the
			// arguments of the completion that reaches zero, and with no actions it never runs.
			// Example: three actions that each complete once fire allCompleted on the third.
			var count = actions.Length;
			foreach (var action in actions)
			{
				action(() =>
				{
					if (onceCompleted != null && !onceCompleted())
						return;
					if (--count == 0)
						allCompleted?.Invoke();
				});
			}
		}

		public static void Invoke<TArg0>(Func<TArg0, bool> onceCompleted, Action<TArg0> allCompleted, params Action<Action<TArg0>>[] actions)
		{
			var count = actions.Length;
			foreach (var action in actions)
			{
				action(arg0 =>
				{
					if (onceCompleted != null && !onceCompleted(arg0))
						return;
					if (--count == 0)
						allCompleted?.Invoke(arg0);
				});
			}
		}

		public static void Invoke<TArg0, TArg1>(Func<TArg0, TArg1, bool> onceCompleted, Action<TArg0, TArg1> allCompleted, params Action<Action<TArg0, TArg1>>[] actions)
		{
			var count = actions.Length;
			foreach (var action in actions)
			{
				action((arg0, arg1) =>
				{
					if (onceCompleted != null && !onceCompleted(arg0, arg1))
						return;
					if (--count == 0)
						allCompleted?.Invoke(arg0, arg1);
				});
			}
		}

		public static void Invoke<TArg0, TArg1, TArg2>(Func<TArg0, TArg1, TArg2, bool> onceCompleted, Action<TArg0, TArg1, TArg2> allCompleted, params Action<Action<TArg0, TArg1, TArg2>>[] actions)
		{
			var count = actions.Length;
			foreach (var action in actions)
			{
				action((arg0, arg1, arg2) =>
				{
					if (onceCompleted != null && !onceCompleted(arg0, arg1, arg2))
						return;
					if (--count == 0)
						allCompleted?.Invoke(arg0, arg1, arg2);
				});
			}
		}
	}
}
