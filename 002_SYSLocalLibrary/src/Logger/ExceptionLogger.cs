using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Logger
{
    /// <summary>
    /// Logger used by every part of the program: writes errors, information and debug lines
    /// through log4net into a log file of a writable folder. It never throws.
    /// </summary>
    public class ExceptionLogger
    {
        #region Variables
        private static readonly object m_objLock = new object();
        private static bool m_bConfigured = false;
        private ILog m_objLog = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the logger of the given name ("" for the program's default logger).
        /// </summary>
        /// <param name="p_strName">name of the logger</param>
        public ExceptionLogger(string p_strName)
        {
            try
            {
                Configure();
                m_objLog = LogManager.GetLogger(string.IsNullOrEmpty(p_strName) ? "QuavaDex" : p_strName);
            }
            catch (Exception)
            {
                m_objLog = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Full path of the log file.
        /// </summary>
        public static string LogFilePath
        {
            get
            {
                string strFolder = Environment.GetEnvironmentVariable("QUAVADEX_LOG_DIR");
                if (string.IsNullOrEmpty(strFolder))
                    strFolder = Path.Combine(Path.GetTempPath(), "QuavaDex");
                return Path.Combine(strFolder, "QuavaDex.log");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a file appender to the log4net repository once, when none is configured.
        /// </summary>
        private static void Configure()
        {
            lock (m_objLock)
            {
                if (m_bConfigured)
                    return;
                m_bConfigured = true;
                Hierarchy objHierarchy = (Hierarchy)LogManager.GetRepository();
                if (objHierarchy.Root.Appenders.Count > 0)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                PatternLayout objLayout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                objLayout.ActivateOptions();
                FileAppender objAppender = new FileAppender();
                objAppender.File = LogFilePath;
                objAppender.AppendToFile = true;
                objAppender.LockingModel = new FileAppender.MinimalLock();
                objAppender.Layout = objLayout;
                objAppender.ActivateOptions();
                objHierarchy.Root.AddAppender(objAppender);
                objHierarchy.Root.Level = Level.All;
                objHierarchy.Configured = true;
            }
        }

        /// <summary>
        /// Logs an error message of a class's method.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            Write(Level.Error, p_strClassName + "->" + p_strMethodName + "::" + p_strMessage, null);
        }

        /// <summary>
        /// Logs an exception of a class's method.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            Write(Level.Error, p_strClassName + "->" + p_strMethodName + "::Exception", p_objException);
        }

        /// <summary>
        /// Logs an error message and its exception of a class's method.
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage, Exception p_objException)
        {
            Write(Level.Error, p_strClassName + "->" + p_strMethodName + "::" + p_strMessage, p_objException);
        }

        /// <summary>
        /// Logs an information line.
        /// </summary>
        public void LogInformation(string p_strMessage)
        {
            Write(Level.Info, p_strMessage, null);
        }

        /// <summary>
        /// Logs a debug line.
        /// </summary>
        public void LogDebug(string p_strMessage)
        {
            Write(Level.Debug, p_strMessage, null);
        }

        /// <summary>
        /// Logs an error message through the default logger.
        /// </summary>
        public static void logError(string p_strMessage)
        {
            new ExceptionLogger("").Write(Level.Error, p_strMessage, null);
        }

        /// <summary>
        /// Logs an error message and its exception through the default logger.
        /// </summary>
        public static void logError(string p_strMessage, Exception p_objException)
        {
            new ExceptionLogger("").Write(Level.Error, p_strMessage, p_objException);
        }

        private void Write(Level p_objLevel, string p_strMessage, Exception p_objException)
        {
            try
            {
                if (m_objLog != null)
                    m_objLog.Logger.Log(typeof(ExceptionLogger), p_objLevel, p_strMessage, p_objException);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}

namespace TORTEZA.Logger
{
    /// <summary>
    /// The program's logger under the name that files importing <c>TORTEZA.Logger</c> use.
    /// </summary>
    public class ExceptionLogger : global::Logger.ExceptionLogger
    {
        public ExceptionLogger(string p_strName) : base(p_strName) { }
    }
}
