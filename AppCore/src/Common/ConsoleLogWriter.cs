/*
 * Forwards log messages to the Unity console, choosing the Debug call that gives each log type its
 * matching console severity.
 */
using UnityEngine;
using Common;
using LogType = Common.LogType;

namespace AppCore.Common
{
    public class ConsoleLogWriter : ILogWriter
    {
        /// <summary>
        /// Unknown log types are dropped.
        /// </summary>
        public void Write(LogType type, string log)
        {
            switch (type)
            {
                case LogType.Info:
                    Debug.Log(log);
                    break;
                case LogType.Warning:
                    Debug.LogWarning(log);
                    break;
                case LogType.Error:
                    Debug.LogError(log);
                    break;
            }
        }

        /// <summary>
        /// Dispose is empty because the writer opens no streams or files, so calling it any number
        /// of times has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
