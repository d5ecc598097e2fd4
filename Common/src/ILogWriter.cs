/*
 * Disposable sink that writes one log message tagged with its LogType.
 */
using System;

namespace Common
{
    public interface ILogWriter : IDisposable
    {
        void Write(LogType type, string log);
    }
}
