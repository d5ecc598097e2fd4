/*
 * Wraps an action that runs on Dispose. A null action is rejected at construction, and each
 * Dispose call runs the action again.
 */
using System;

namespace Snowflake.Net
{
    public class DisposableAction : IDisposable
    {
        private readonly Action _action;

        public DisposableAction(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            _action = action;
        }

        public void Dispose()
        {
            _action();
        }
    }
}
