// Stand-in for the maker's logger (Mirilix.Converters.Logger.SysLog, also reached as
// Mirilix.Logger.SysLog): appends lines to ApplicationLogName in the temp folder.
using System;
using System.IO;

namespace Mirilix.Converters.Logger
{
    public static class SysLog
    {
        private static readonly object s_oLock = new object();
        private static StreamWriter s_oWriter;

        public static string ApplicationLogName { get; set; } = "Mirilix.log";
        public static string ApplicationName { get; set; } = string.Empty;
        public static string SerialNumber { get; set; } = string.Empty;

        public static void Debug(string pClass, string pFunction, string pMessage)
        {
            Write("DEBUG", pClass, pFunction, pMessage);
        }

        public static void Error(string pClass, string pFunction, string pMessage)
        {
            Write("ERROR", pClass, pFunction, pMessage);
        }

        public static void Error(string pClass, string pFunction, Exception pException)
        {
            Write("ERROR", pClass, pFunction, pException == null ? string.Empty : pException.ToString());
        }

        /// <summary>
        /// Closes the log file; a later line opens it again.
        /// </summary>
        public static void Dispose()
        {
            lock (s_oLock)
            {
                if (s_oWriter != null)
                {
                    s_oWriter.Dispose();
                    s_oWriter = null;
                }
            }
        }

        private static void Write(string pLevel, string pClass, string pFunction, string pMessage)
        {
            lock (s_oLock)
            {
                try
                {
                    if (s_oWriter == null)
                    {
                        s_oWriter = new StreamWriter(new FileStream(Path.Combine(Path.GetTempPath(), ApplicationLogName), FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                        s_oWriter.AutoFlush = true;
                    }
                    s_oWriter.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}.{4}: {5}", DateTime.Now, pLevel, ApplicationName, pClass, pFunction, pMessage);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}

namespace Mirilix.Logger
{
    /// <summary>
    /// The same log under the name StaplerSettings uses.
    /// </summary>
    public static class SysLog
    {
        public static void Error(string pClass, string pFunction, string pMessage)
        {
            Converters.Logger.SysLog.Error(pClass, pFunction, pMessage);
        }
    }
}
