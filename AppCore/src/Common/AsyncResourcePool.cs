/*
 * Loads Unity Resources assets asynchronously with one Context per path and type. The first call
 * for a key queues its callback, registers the context and starts Resources.LoadAsync. Calls made
 * while that load runs add their callbacks to the same context. On completion the asset is stored
 * and the queued callbacks fire once, and later calls are answered at once from the stored asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppCore.Common
{
    /// <summary>
    /// Deduplicates asynchronous Resources loads by path and type; every caller of a path and type
    /// shares one request and its result.
    /// </summary>
    public static class AsyncResourcePool
    {
        /// <summary>
        /// Holds the shared state of one load; IsCompleted decides whether a caller is answered now
        /// or queued on OnCompleted.
        /// </summary>
        private class Context
        {
            public UnityEngine.Object Resource { get; set; }
            public bool IsCompleted { get; set; }
            public Action<Context> OnCompleted { get; set; }
        }

        private static readonly Dictionary<(string Path, Type Type), Context> _contexts = new Dictionary<(string Path, Type Type), Context>();

        public static void LoadResource<T>(string path, Action<T> completed) where T : UnityEngine.Object
        {
            LoadResource(path, typeof(T), resource => completed?.Invoke(resource as T));
        }

        public static void LoadResource(string path, Type type, Action<UnityEngine.Object> completed)
        {
            UnityEngine.Object resource = null;
            // A null or empty path is answered synchronously with null and creates no context.
            if (string.IsNullOrEmpty(path))
            {
                completed?.Invoke(resource);
                return;
            }

            if (_contexts.TryGetValue((path, type), out var ctx))
            {
                if (ctx.IsCompleted)
                {
                    resource = ctx.Resource;
                    completed?.Invoke(resource);
                    return;
                }

                {
                    ctx.OnCompleted += sender =>
                    {
                        completed?.Invoke(sender.Resource);
                    };
                }

                return;
            }

            {
                ctx = new Context();

                {
                    ctx.OnCompleted += sender =>
                    {
                        completed?.Invoke(sender.Resource);
                    };
                }

                // Registered before LoadAsync starts so a second request for the same path and type
                // joins this one.
                _contexts.Add((path, type), ctx);

                var result = UnityEngine.Resources.LoadAsync(path, type);
                result.completed += ao =>
                {
                    // Completion state is set before the callbacks fire, so a callback that asks
                    // for the same key again is answered at once rather than queued on a list that
                    // is cleared just after.
                    ctx.Resource = result.asset;
                    ctx.IsCompleted = true;
                    ctx.OnCompleted?.Invoke(ctx);
                    ctx.OnCompleted = null;
                };
            }
        }
    }
}
