/*
 * Logs formatted messages through a singleton that owns a set of writers keyed by LogTarget. Each
 * Log* call is filtered by Masks, stamped with the time and type, and handed to every writer whose
 * key matches the requested targets. OnWriteLog is invoked after each write. Start enables all
 * masks, AddWriter registers writers, and Stop disposes and drops them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common
{
    public class Logger : Singleton<Logger>
    {
        /// <summary>
        /// The logger owns each writer and disposes it in Stop.
        /// </summary>
        private readonly Dictionary<LogTarget, ILogWriter> _writers = new Dictionary<LogTarget, ILogWriter>();
        private readonly object _lock = new object();

        /// <summary>
        /// arg2: LogType
        /// arg3: 日志文本(带级别 时间戳)
        /// </summary>
        public Action<Logger, LogType, string> OnWriteLog { get; set; }

        public LogMask Masks { get; set; }

        public void Start()
        {
            Masks = LogMask.All;
        }

        public void Stop()
        {
            foreach (var kv in _writers)
            {
                kv.Value.Dispose();
            }
            _writers.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if a writer is already registered for this
        /// target.
        /// </summary>
        public void AddWriter(LogTarget target, ILogWriter writer)
        {
            _writers.Add(target, writer);
        }

        public void LogInfo(string log)
        {
            // Passing the text as the argument of "{0}" keeps any braces in it from being parsed
            // as format items.
            LogInfo(LogTarget.All, "{0}", log);
        }

        public void LogInfo(string format, params object[] args)
        {
            LogInfo(LogTarget.All, format, args);
        }

        public void LogInfo(LogTarget targets, string format, params object[] args)
        {
            if (Masks.HasFlag(LogMask.Info))
                Log(LogType.Info, targets, format, args);
        }

        public void LogError(string log)
        {
            LogError(LogTarget.All, "{0}", log);
        }

        public void LogError(string format, params object[] args)
        {
            LogError(LogTarget.All, format, args);
        }

        public void LogError(LogTarget targets, string format, params object[] args)
        {
            if (Masks.HasFlag(LogMask.Error))
                Log(LogType.Error, targets, format, args);
        }

        public void LogWarning(string log)
        {
            LogWarning(LogTarget.All, "{0}", log);
        }

        public void LogWarning(string format, params object[] args)
        {
            LogWarning(LogTarget.All, format, args);
        }

        public void LogWarning(LogTarget targets, string format, params object[] args)
        {
            if (Masks.HasFlag(LogMask.Warning))
                Log(LogType.Warning, targets, format, args);
        }

        /// <summary>
        /// Logs the type and message, then the stack trace as a separate error line when there is
        /// one, then each inner exception of an AggregateException recursively.
        /// </summary>
        public void LogException(Exception e)
        {
            LogError("{0} - {1}", e.GetType().Name, e.Message);
            if (!string.IsNullOrEmpty(e.StackTrace))
            {
                LogError(e.StackTrace);
            }

            if (e is AggregateException)
            {
                LogAggregateException(e as AggregateException);
            }
        }

        private void LogAggregateException(AggregateException e)
        {
            foreach (var ex in e.InnerExceptions)
            {
                LogException(ex);
            }
        }

        private void Log(LogType type, LogTarget targets, string format, params object[] args)
        {
            var sb = new StringBuilder();
            // Produces lines like "[yyyy-MM-dd HH:mm:ss.fff] Error - text", with the LogType name
            // between the timestamp and the text.
            sb.AppendFormat("[{0}] {1} - ",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                type.ToString());
            sb.AppendFormat(format, args);
            var log = sb.ToString();

            foreach (var kv in _writers)
            {
                // HasFlag requires every bit of the writer's key to be set in targets, so a writer
                // keyed by a combined value is used only when all of those bits are requested.
                if (targets.HasFlag(kv.Key))
                {
                    // The lock keeps writes and the OnWriteLog callback from interleaving when
                    // several threads log at once; the message is formatted before the lock is
                    // taken.
                    lock (_lock)
                    {
                        kv.Value.Write(type, log);
                        OnWriteLog?.Invoke(this, type, log);
                    }
                }
            }
        }
    }
}
