using System;
using System.Globalization;
using System.IO;

namespace SolneLio.SecureCopy.Logging
{
    /// <summary>
    /// Writes errors to the program's log file, named after the logger, beside the program.
    /// </summary>
    public class LogManager
    {
        private string m_sName;
        private string m_sFileName;

        public LogManager(string sName)
        {
            m_sName = sName;
            m_sFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sName + ".log");
        }

        /// <summary>
        /// Appends the error with its time. The viewer passes false for bNotify at every call,
        /// and it changes nothing here.
        /// </summary>
        public void LogFatal(Exception e, bool bNotify)
        {
            try
            {
                File.AppendAllText(m_sFileName, string.Format("{0} FATAL {1} {2}{3}",
                    DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture), m_sName, e, Environment.NewLine));
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
