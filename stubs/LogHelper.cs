// Stand-in for the shared utility library's logger: a small working replacement written from
// this program's calls.
using System;
using System.Diagnostics;
using System.IO;

namespace Solvimex.Utility.Misc
{
    /// <summary>
    /// One process-wide log. Nothing is written until SetForceOutput(true).
    /// </summary>
    public static class LogHelper
    {
        public enum LogDest
        {
            CONSOLE,
            FILE,
            LOGPANEL,
        }

        private static readonly object _lock = new object();
        private static bool _isopen;
        private static LogDest _dest;
        private static StreamWriter _writer;
        private static bool _force;
        private static bool _withDateTime;

        /// <summary>
        /// Opens the log unless one is already open. path is the file for FILE; name is not used.
        /// </summary>
        public static void Init(string path, string name, LogDest dest, bool append)
        {
            lock (_lock)
            {
                if (_isopen)
                {
                    return;
                }
                if (dest == LogDest.FILE)
                {
                    _writer = new StreamWriter(path, append) { AutoFlush = true };
                }
                _dest = dest;
                _isopen = true;
            }
        }

        public static void UnInit()
        {
            lock (_lock)
            {
                _writer?.Dispose();
                _writer = null;
                _isopen = false;
            }
        }

        public static void SetForceOutput(bool force)
        {
            _force = force;
        }

        public static void SetFocceWithDateTime(bool withDateTime)
        {
            _withDateTime = withDateTime;
        }

        /// <summary>
        /// With no args the text is written as it is, so braces in a message need no escaping.
        /// </summary>
        public static void Write(string format, params object[] args)
        {
            lock (_lock)
            {
                if (!_isopen || !_force)
                {
                    return;
                }
                string text = (args == null || args.Length == 0) ? format : string.Format(format, args);
                if (_withDateTime)
                {
                    text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + text;
                }
                switch (_dest)
                {
                    case LogDest.FILE:
                        _writer.WriteLine(text);
                        break;
                    case LogDest.LOGPANEL:
                        Trace.WriteLine(text);
                        break;
                    default:
                        Console.WriteLine(text);
                        break;
                }
            }
        }
    }
}
