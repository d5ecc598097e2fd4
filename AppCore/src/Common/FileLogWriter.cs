/*
 * Appends log lines to a file, creating the file if it is missing; the log type is ignored.
 */
using System.IO;
using Common;

namespace AppCore.Common
{
    public class FileLogWriter : ILogWriter
    {
        private readonly FileStream _stream;
        private readonly StreamWriter _writer;

        public FileLogWriter(string path)
        {
            _stream = new FileStream(path, FileMode.Append);
            _writer = new StreamWriter(_stream);
        }

        public void Write(LogType type, string log)
        {
            _writer.WriteLine(log);
            // Flushing after each line puts every entry in the file at once.
            _writer.Flush();
        }

        public void Dispose()
        {
            _writer.Flush();
            _writer.Close();
            _stream.Close();
        }
    }
}
