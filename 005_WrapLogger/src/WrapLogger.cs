using System;
using System.Runtime.InteropServices;

namespace WrapLogger
{
	/// <summary>
	/// SetLoggingLevel casts these numbers straight to Logger.LOGLEVEL, so each value here is what
	/// the native side receives.
	/// </summary>
	public enum LogLevel
	{
		WL_DEBUG = 8,
		WL_INFO = 4,
		WL_WARNING = 2,
		WL_ERROR = 1,

		// The names the callers use, each joined to the level it means.
		DEBUG = WL_DEBUG, INFO = WL_INFO, WARNING = WL_WARNING, ERROR = WL_ERROR,
		// Below the error level, so it passes every level filter without counting as an error.
		ALWAYS = 0
	};

    public class WrapLogger : IDisposable
    {
        unsafe private Logger.Logger* m_pLogger;

        /// <summary>
        /// The pointer starts null, so calls return -1 until it is set.
        /// </summary>
        unsafe private 

        WrapLogger()
        {
            m_pLogger = null;
        }

        /// <summary>
        /// Creates the logger for the module; its lines go to "module.log" in logFolder.
        /// </summary>
        unsafe public WrapLogger(string module, LogLevel level, string logFolder, bool enableLogging = true)
        {
            m_pLogger = LoggerExports.CreateLogger(module, (Logger.LOGLEVEL) level, logFolder, enableLogging);
        }

        unsafe private 
        void DestroyLogger()
        {
            if (m_pLogger != null)
            {
                LoggerExports.DeleteLogger();
                m_pLogger = null;
            }
        }

        unsafe public void ReleaseLogger()
        {
            // Nulling the field after deletion makes repeated calls skip DeleteLogger.
            if (m_pLogger != null) 
            {
                LoggerExports.DeleteLogger();
                m_pLogger = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public  bool IsValid()
        {
            return m_pLogger != null;
        }

        public string FormatAString(string format, params object[] args)
        {
            return string.Format(format, args);
        }

        unsafe public int WriteLog(LogLevel level, string format, params object[] args)
        {
            Logger.Logger* pLogger = m_pLogger;
            return (pLogger != null? LoggerExports.WriteLog(pLogger, (Logger.LOGLEVEL) level, FormatAString(format, args)) : - 1);
        }

        unsafe public int EnableLogging([MarshalAs(UnmanagedType.U1)] bool enableLogging)
        {
            // The field is read once so the null test and the native call use the same pointer.
            Logger.Logger* pLogger = m_pLogger;
            return (pLogger != null? LoggerExports.EnableLogging(pLogger, enableLogging) : - 1);
        }

        unsafe public int SetLoggingLevel(LogLevel level)
        {
            Logger.Logger* pLogger = m_pLogger;
            return (pLogger != null? LoggerExports.SetLoggingLevel(pLogger, (Logger.LOGLEVEL) level) : - 1);
        }

        unsafe public int GetLoggingLevel()
        {
            Logger.Logger* pLogger = m_pLogger;
            // -1 lies outside the LogLevel values 1, 2, 4 and 8, so it marks a missing logger.
            return (pLogger != null? (int) LoggerExports.GetLoggingLevel(pLogger) : - 1);
        }

        unsafe public int EnableAutoLogDelete([MarshalAs(UnmanagedType.U1)] bool enableAutoLogDelete)
        {
            Logger.Logger* pLogger = m_pLogger;
            return (pLogger != null? LoggerExports.EnableAutoLogDelete(pLogger, enableAutoLogDelete) : - 1);
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) 
            {
                if (m_pLogger != null) 
                {
                    // Call the DLL Export to dispose this class
                    LoggerExports.DeleteLogger();
                    m_pLogger = null;
                }
            } 
        }

        public void Dispose()
        {
            // Call the virtual dispose function.
            Dispose(true);

            // Take yourself off the Finalization queue since we have been manually disposed
            GC.SuppressFinalize(this);
        }

    }
}
