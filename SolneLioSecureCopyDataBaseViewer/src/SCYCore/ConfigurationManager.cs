using System;
using System.Collections.Generic;
using System.IO;

namespace SolneLio.SecureCopy.SCYCore
{
    /// <summary>
    /// The program's settings, read from a text file of Name=Value lines (lines starting with
    /// '#' are comments), and the events that tell the viewer which log to show, delete or
    /// export.
    /// </summary>
    public class ConfigurationManager
    {
        #region Delegates and Events

        public delegate void ShowToolTipsChangedEventHandler(object sender, ShowToolTipsStatusEventArgs e);
        public delegate void LogChangedEventHandler(object sender, LogEventArgs e);
        public delegate void LogDeleteRequestEventHandler(object sender, LogDeleteEventArgs e);
        public delegate void LogExportRequestEventHandler(object sender, LogExportEventArgs e);

        public event ShowToolTipsChangedEventHandler ShowToolTipsStatusChangedEvent;
        public event LogChangedEventHandler LogChangedEvent;
        public event LogDeleteRequestEventHandler LogDeleteRequestEvent;
        public event LogExportRequestEventHandler LogExportRequestEvent;

        #endregion Delegates and Events

        #region Class Member Declarations

        private string m_sFileName;
        private List<string> m_lsLines = new List<string>();

        #endregion Class Member Declarations

        #region Constructor

        /// <summary>
        /// Reads the settings file sFileName; a missing file leaves every setting at its default.
        /// </summary>
        public ConfigurationManager(string sFileName)
        {
            m_sFileName = Path.GetFullPath(sFileName);
            if (File.Exists(m_sFileName))
            {
                m_lsLines.AddRange(File.ReadAllLines(m_sFileName));
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The folder of the log databases. A relative folder is taken from the settings file's
        /// folder.
        /// </summary>
        public string LoggingRepository
        {
            get { return Path.Combine(Path.GetDirectoryName(m_sFileName), GetSetting("LoggingRepository", "Logs")); }
        }

        /// <summary>
        /// "true" when the job deletes old logs.
        /// </summary>
        public string PurgeLogs
        {
            get { return GetSetting("PurgeLogs", "false"); }
        }

        /// <summary>
        /// The age in days of the logs that are deleted; "0" deletes every earlier log.
        /// </summary>
        public string PurgeLogsDays
        {
            get { return GetSetting("PurgeLogsDays", "10"); }
        }

        /// <summary>
        /// "true" or "false". Setting it saves it and raises ShowToolTipsStatusChangedEvent.
        /// </summary>
        public string ShowJobOptionsToolTips
        {
            get { return GetSetting("ShowJobOptionsToolTips", "true"); }
            set
            {
                SetSetting("ShowJobOptionsToolTips", value);
                if (ShowToolTipsStatusChangedEvent != null)
                {
                    ShowToolTipsStatusEventArgs e = new ShowToolTipsStatusEventArgs();
                    e.sSHowToolTipsStatus = value;
                    ShowToolTipsStatusChangedEvent(this, e);
                }
            }
        }

        /// <summary>
        /// The job being edited, or null.
        /// </summary>
        public Job CurrentJob { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Saves the log folder the user chose.
        /// </summary>
        public void UserSelectedNewLogRepository(string sFolder)
        {
            SetSetting("LoggingRepository", sFolder);
        }

        /// <summary>
        /// Asks the viewer to show the log database sLogFileName (a full path).
        /// </summary>
        public void SelectLog(string sLogFileName)
        {
            if (LogChangedEvent != null)
            {
                LogEventArgs e = new LogEventArgs();
                e.logfilename = sLogFileName;
                LogChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Asks the viewer to delete the log database sLogFileName (a full path).
        /// </summary>
        public void RequestLogDelete(string sLogFileName)
        {
            if (LogDeleteRequestEvent != null)
            {
                LogDeleteEventArgs e = new LogDeleteEventArgs();
                e.logfilename = sLogFileName;
                LogDeleteRequestEvent(this, e);
            }
        }

        /// <summary>
        /// Asks the viewer to export the log database sLogFileName (a full path).
        /// </summary>
        public void RequestLogExport(string sLogFileName)
        {
            if (LogExportRequestEvent != null)
            {
                LogExportEventArgs e = new LogExportEventArgs();
                e.logfilename = sLogFileName;
                LogExportRequestEvent(this, e);
            }
        }

        private string GetSetting(string sName, string sDefault)
        {
            int n = FindSetting(sName);
            return n < 0 ? sDefault : m_lsLines[n].Substring(m_lsLines[n].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the setting's line, or adds one, and writes the file back.
        /// </summary>
        private void SetSetting(string sName, string sValue)
        {
            int n = FindSetting(sName);
            if (n < 0)
            {
                m_lsLines.Add(sName + "=" + sValue);
            }
            else
            {
                m_lsLines[n] = sName + "=" + sValue;
            }
            File.WriteAllLines(m_sFileName, m_lsLines.ToArray());
        }

        private int FindSetting(string sName)
        {
            return m_lsLines.FindIndex(s => !s.StartsWith("#") && s.Contains("=")
                && s.Substring(0, s.IndexOf('=')).Trim() == sName);
        }

        #endregion Methods
    }

    public class ShowToolTipsStatusEventArgs : EventArgs
    {
        public string sSHowToolTipsStatus;
    }

    public class LogDeleteEventArgs : EventArgs
    {
        /// <summary>The full path of the log database.</summary>
        public string logfilename;
    }

    public class LogExportEventArgs : EventArgs
    {
        /// <summary>The full path of the log database.</summary>
        public string logfilename;
    }
}

namespace SolneLio.SecureCopy
{
    /// <summary>
    /// Declared in the namespace that encloses the viewer's, so that LogsForm finds it ahead of
    /// System.Data.SQLite.LogEventArgs, which LogsForm also imports.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        /// <summary>The full path of the log database.</summary>
        public string logfilename;
    }
}
