/*
 * Appends timestamped, level-tagged lines for one caller to a file in a fixed log folder under the
 * user's Personal folder. Messages below the configured level are dropped, and so is everything
 * when no file name was given; write failures are swallowed.
 */
using System;
using System.IO;


namespace SPAxnCOMwrapSC
{
    public class Logger
    {
        private string caller = string.Empty;
        /// <summary>
        /// Stays empty without a file name, which turns logging off.
        /// </summary>
        private string fullLogName = string.Empty;
        private LogLevel logLevel = LogLevel.Info;

        public Logger(string callerObject, string fileName, LogLevel level)
        {
            caller = callerObject;
            if (!string.IsNullOrEmpty(fileName))
            {
                var appDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SpectraPLUS_SC\\Log");
                fullLogName = Path.Combine(appDirectory, fileName);
            }
            logLevel = level;
        }

        private void Log(LogLevel level, string message, string stackTrace = "")
        {
            // Indexed by the enum's integer value, so its order must match LogLevel.
            var levelsText = new string[3] { "INF", "WRN", "ERR" };
            // With logLevel Info (0), a Warn (1) is written; with logLevel Error (2), an Info (0)
            // is dropped.
            if (level >= logLevel && !string.IsNullOrEmpty(fullLogName))
            {
                string msg = caller + "\t" + DateTime.Now.ToShortDateString() + " "
                                        + DateTime.Now.ToString("HH:mm:ss.fff") + " [" + levelsText[(int)level] + "] "
                                        + message;
                // Serializes writes on this instance so a stack trace lands right after its
                // message.
                lock (this)
                {
                    try
                    {
                        File.AppendAllText(fullLogName, msg + Environment.NewLine);
                        if (!string.IsNullOrEmpty(stackTrace))
                            File.AppendAllText(fullLogName, "Stack trace: " + stackTrace + Environment.NewLine);
                    }
                    catch { }
                }
            }
        }

        public void Info(string message)
        { Log(LogLevel.Info, message, ""); }

        public void Warning(string message)
        { Log(LogLevel.Warn, message); }

        public void Error(string message, string stackTrace = "")
        {
            Log(LogLevel.Error, message, stackTrace);
        }
    }

    /// <summary>
    /// Log compares levels and indexes tags by these numbers, so keep Info, Warn, Error in this
    /// order.
    /// </summary>
    public enum LogLevel
    {
        Info,
        Warn,
        Error
    }
}
