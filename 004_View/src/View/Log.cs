/*
 * Writes a formatted message through the logger held in the application's properties, and marks
 * the application as having an error whenever an ERROR-level message is logged.
 */
using WrapLogger;
using System.Windows;

namespace View
{
    public class Log
    {
        public static void LogMessage(LogLevel Loglevel, string strFormat, params object[] args)
        {
            WrapLogger.WrapLogger logger;

            logger = (WrapLogger.WrapLogger)Application.Current.Properties["WrapLogger"];
            logger.WriteLog(Loglevel, strFormat, args);

            if (Loglevel == WrapLogger.LogLevel.ERROR)
                Application.Current.Properties["HasErrorLog"] = true;
        }

    }
}
