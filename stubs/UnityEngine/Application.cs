// Stand-in for Unity's Application, Debug, GUIUtility (clipboard), RuntimePlatform, LogType and UnityException; the values come from EngineHost.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised by Debug.Log* (not again for a log written by a handler of this event).</summary>
        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>Raised once when the player quits (EngineHost.Shutdown, after Application.Quit or the host's stop).</summary>
        public static event Action quitting;

        /// <summary>
        /// This is always false, even when EngineHost.Platform is an Editor value such as OSXEditor
        /// or WindowsEditor. In Unity, isEditor is true when running in the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static string version => EngineHost.Version;
        public static string identifier => EngineHost.Identifier;
        public static string dataPath => EngineHost.DataPath;

        /// <summary>The host's folder; created on first use like Unity's.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = EngineHost.PersistentDataPath;
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                return path;
            }
        }

        /// <summary>-1 means the platform default; the host paces its frames by it.</summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Set by the host through EngineHost.SetApplicationFocus.</summary>
        public static bool isFocused { get; internal set; } = true;

        /// <summary>Only recorded (EngineHost.OpenedUrls): nothing is opened.</summary>
        public static void OpenURL(string url) => EngineHost.RecordOpenUrl(url);

        /// <summary>Sets EngineHost.QuitRequested; the player shuts down at the end of the frame.</summary>
        public static void Quit() => EngineHost.QuitRequested = true;

        /// <summary>
        /// The exit code is ignored and only QuitRequested is set. Unity passes the code to the
        /// process on exit.
        /// </summary>
        public static void Quit(int exitCode) => Quit();

        internal static void RaiseQuitting()
        {
            try
            {
                quitting?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static readonly ConcurrentQueue<(string, string, LogType)> s_OtherThreadLogs = new ConcurrentQueue<(string, string, LogType)>();

        /// <summary>
        /// logMessageReceivedThreaded at once on any thread; logMessageReceived on the main thread (the one that runs
        /// EngineHost.RunFrame): a log written on another thread is delivered at the start of the next frame.
        /// </summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            Raise(logMessageReceivedThreaded, condition, stackTrace, type);
            if (EngineHost.IsMainThread)
            {
                Raise(logMessageReceived, condition, stackTrace, type);
            }
            else
            {
                s_OtherThreadLogs.Enqueue((condition, stackTrace, type));
            }
        }

        internal static void DeliverOtherThreadLogs()
        {
            while (s_OtherThreadLogs.TryDequeue(out var log))
            {
                Raise(logMessageReceived, log.Item1, log.Item2, log.Item3);
            }
        }

        private static void Raise(LogCallback handler, string condition, string stackTrace, LogType type)
        {
            try
            {
                handler?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a log handler: " + e);
            }
        }
    }

    /// <summary>Writes to the console (EngineHost.LogToConsole) and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        [ThreadStatic]
        private static bool s_InHandler;

        public static void Log(object message) => Write(LogType.Log, ToText(message), null);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => LogFormat(format, args);

        public static void LogWarning(object message) => Write(LogType.Warning, ToText(message), null);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarningFormat(format, args);

        public static void LogError(object message) => Write(LogType.Error, ToText(message), new StackTrace(1, true).ToString());
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => LogErrorFormat(format, args);

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                LogError("Null exception logged");
                return;
            }
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}", exception.StackTrace ?? string.Empty, exception);
        }

        public static void LogException(Exception exception, Object context) => LogException(exception);

        private static string ToText(object message) => message == null ? "Null" : message.ToString();

        private static void Write(LogType type, string text, string stackTrace, Exception exception = null)
        {
            if (EngineHost.LogToConsole)
            {
                lock (s_Lock)
                {
                    switch (type)
                    {
                        case LogType.Log:
                            Console.Out.WriteLine(text);
                            break;
                        case LogType.Warning:
                            Console.Error.WriteLine("Warning: " + text);
                            break;
                        case LogType.Exception:
                            Console.Error.WriteLine(exception?.ToString() ?? text);
                            break;
                        default:
                            Console.Error.WriteLine("Error: " + text);
                            break;
                    }
                }
            }
            if (s_InHandler)
            {
                return;
            }
            s_InHandler = true;
            try
            {
                Application.RaiseLog(text, stackTrace ?? string.Empty, type);
            }
            finally
            {
                s_InHandler = false;
            }
        }
    }

    public class GUIUtility
    {
        private static string s_CopyBuffer = string.Empty;

        /// <summary>The clipboard: a process-wide string here.</summary>
        public static string systemCopyBuffer
        {
            get => s_CopyBuffer;
            set => s_CopyBuffer = value ?? string.Empty;
        }
    }
}
