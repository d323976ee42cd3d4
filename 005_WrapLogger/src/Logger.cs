using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Logger
{
    /// <summary>
    /// Severity of a line; a lower number is more severe. A line is written when its level is at
    /// or below the logger's level.
    /// </summary>
    public enum LOGLEVEL
    {
        LOG_DEBUG = 8,
        LOG_INFO = 4,
        LOG_WARNING = 2,
        LOG_ERROR = 1
    };

    /// <summary>
    /// The state of one logger, kept in unmanaged memory so WrapLogger can hold a pointer to it.
    /// Its file path is kept by LoggerExports under the same pointer.
    /// </summary>
    public struct Logger
    {
        public LOGLEVEL Level;
        public bool Enabled;
        public bool AutoLogDelete;
    }
}

namespace WrapLogger
{
    /// <summary>
    /// The exported logger calls. Each created logger writes to "module.log" in its folder;
    /// DeleteLogger releases the most recently created logger that is still open.
    /// </summary>
    internal static unsafe class LoggerExports
    {
        private static readonly object s_lock = new object();
        private static readonly List<IntPtr> s_loggers = new List<IntPtr>();
        private static readonly Dictionary<IntPtr, string> s_files = new Dictionary<IntPtr, string>();

        public static Logger.Logger* CreateLogger(string module, Logger.LOGLEVEL level, string logFolder, bool enableLogging)
        {
            Logger.Logger* pLogger = (Logger.Logger*)Marshal.AllocHGlobal(sizeof(Logger.Logger));
            pLogger->Level = level;
            pLogger->Enabled = enableLogging;
            pLogger->AutoLogDelete = false;
            lock (s_lock)
            {
                s_loggers.Add((IntPtr)pLogger);
                s_files[(IntPtr)pLogger] = Path.Combine(logFolder ?? string.Empty, module + ".log");
            }
            return pLogger;
        }

        public static void DeleteLogger()
        {
            lock (s_lock)
            {
                if (s_loggers.Count == 0)
                {
                    return;
                }
                IntPtr last = s_loggers[s_loggers.Count - 1];
                s_loggers.RemoveAt(s_loggers.Count - 1);
                string file = s_files[last];
                s_files.Remove(last);
                if (((Logger.Logger*)last)->AutoLogDelete && !s_files.ContainsValue(file))
                {
                    try { File.Delete(file); } catch (Exception) { }
                }
                Marshal.FreeHGlobal(last);
            }
        }

        public static int WriteLog(Logger.Logger* pLogger, Logger.LOGLEVEL level, string message)
        {
            if (!pLogger->Enabled || level > pLogger->Level)
            {
                return 0;
            }
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}{4}", DateTime.Now,
                Thread.CurrentThread.ManagedThreadId, level, message, Environment.NewLine);
            try
            {
                lock (s_lock)
                {
                    string file = s_files[(IntPtr)pLogger];
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                    File.AppendAllText(file, line);
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int EnableLogging(Logger.Logger* pLogger, bool enableLogging)
        {
            pLogger->Enabled = enableLogging;
            return 0;
        }

        public static int SetLoggingLevel(Logger.Logger* pLogger, Logger.LOGLEVEL level)
        {
            pLogger->Level = level;
            return 0;
        }

        public static Logger.LOGLEVEL GetLoggingLevel(Logger.Logger* pLogger)
        {
            return pLogger->Level;
        }

        public static int EnableAutoLogDelete(Logger.Logger* pLogger, bool enableAutoLogDelete)
        {
            pLogger->AutoLogDelete = enableAutoLogDelete;
            return 0;
        }
    }
}
