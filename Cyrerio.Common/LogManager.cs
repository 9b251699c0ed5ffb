/*
 * Singleton that appends timestamped entries to a log file in the temporary directory. Each public
 * method opens the file in append mode with UTF-8 and writes through WriteInfo. Error and Fatal
 * also write through WriteException. The file is then closed, so no handle is held between calls.
 */
using System;
using System.IO;
using System.Text;

namespace Cyrerio.Common
{
    public sealed class LogManager : Singleton<LogManager>
    {
        private enum Status
        {
            Trace,
            Debug,
            Info,
            Warn,
            Error,
            Fatal
        }

        /// <summary>
        /// The path is fixed when the singleton is first created. The folder must already exist,
        /// since StreamWriter does not create directories.
        /// </summary>
        private readonly string _logPath = Path.Combine(AppSettings.Instance.TemporaryDirectory, "label.log");

        private LogManager() { }

        public void Trace(string description)
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                WriteInfo(streamWriter, Status.Trace, description);
            }
        }

        public void Debug(string description)
        {
        }

        public void Info(string description)
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                WriteInfo(streamWriter, Status.Info, description);
            }
        }

        public void Warn(string description)
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                WriteInfo(streamWriter, Status.Warn, description);
            }
        }

        public void Error(string description, Exception e)
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                WriteInfo(streamWriter, Status.Error, description);
                WriteException(streamWriter, e);
            }
        }

        public void Fatal(string description, Exception e)
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                WriteInfo(streamWriter, Status.Fatal, description);
                WriteException(streamWriter, e);
            }
        }

        private void WriteInfo(StreamWriter streamWriter, Status status, string description)
        {
            // Produces lines shaped as [time][<Level> message]. The time is DateTime.Now in the
            // current culture's default format, and the level is the Status name.
            streamWriter.WriteLine(string.Format("[{0}][<{1}> {2}]", DateTime.Now, status, description));
        }

        private void WriteException(StreamWriter streamWriter, Exception e)
        {
            // The exception entry gives the type's short name and message, then the stack trace.
            // When the exception was never thrown, the stack trace is null and an empty line is
            // written instead.
            streamWriter.WriteLine("(" + e.GetType().Name + ") " + e.Message);
            streamWriter.WriteLine(e.StackTrace ?? "");
        }

        public void WriteLine()
        {
            using (var streamWriter = new StreamWriter(_logPath, true, Encoding.UTF8))
            {
                streamWriter.WriteLine();
            }
        }
    }
}
