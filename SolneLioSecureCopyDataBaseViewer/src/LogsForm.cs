/*
 * Shows one job's logging database in four tabs: a dashboard and a summary built from a
 * ReportingData snapshot, a virtual-mode log list read page by page from a LoggingDataService, and
 * links that preview reports. Control comes in through the ConfigurationManager events wired in
 * InitializeConfigurationManager, the repository folder browser and the toolbar. Loading runs
 * LoadDataBase, then LoadTabs, which refreshes m_RepData before any tab reads it. The level,
 * status and type filters and the sort string m_sLoggingSort are shared state. The row count,
 * every page fetch and the export turn them into the same query arguments, so the visible list and
 * an export match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

using SolneLio.SecureCopy.SCYCore;
using SolneLio.SecureCopy.DAL;

using SolneLio.SecureCopy.Reporting;

using System.Data.SQLite;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    public partial class LogsForm : FormBase
    {
        #region enums

        /// <summary>
        /// Member names double as the Reset drop-down texts and are parsed back with Enum.Parse, so
        /// renaming a member changes both the label and what the handler accepts.
        /// </summary>
        public enum eReset
        {
            All,            // Reset all columns and all pull downs
            Columns,        // Reset only the column sorting
        }

        /// <summary>
        /// Names fill the Level drop-down and are parsed back from the clicked text. Any value but
        /// All is sent to the data service upper-cased, so Warn becomes "WARN"; All is sent as
        /// null, meaning no level filter.
        /// </summary>
        public enum eLevels
        {
            All,
            Debug,
            Error,
            Fatal,
            Info,
            Warn,
        }

        /// <summary>
        /// Names fill the Status drop-down. Unlike levels, a chosen status is sent to the data
        /// service exactly as spelled here, for example "Copied"; All is sent as null.
        /// CreateLoggingItem matches the same spellings to pick a row icon.
        /// </summary>
        public enum eStatus
        {
            All,
            Copied,
            Error,
            Info,
            Purged,
            Skipped,
        }

        public enum eGroupBy
        {
            None,
            Level,
            Logger,
            Status,
        }

        public enum ReportsView
        {
            Summary,
            Verbose
        }

        #endregion enums

        #region Class Member Declarations

        /// <summary>
        /// Label of the aggregate row in the file-types list and the starting file-type selection.
        /// LoadDashboardTab_Diagram compares against it to use the job totals instead of an
        /// extension lookup. It is distinct from the "All" text of the type filter.
        /// </summary>
        private static string m_sALL = "<All>";

        /// <summary>
        /// Folder half of the database location; together with _sDBFileName it is passed to
        /// ConnectToDatabase and to each report. It comes from the configured repository, the
        /// folder browser, or the directory of a log file (with a trailing separator).
        /// </summary>
        private string _sDBFolderPath = string.Empty;
        /// <summary>
        /// Stays empty until a log file arrives through the load or export events; the folder
        /// browser leaves it unchanged.
        /// </summary>
        private string _sDBFileName = string.Empty;
        /// <summary>
        /// Holds the full path of the log file named by the last load or export event, not just a
        /// folder; the export dialog's default file name is derived from it.
        /// </summary>
        private string _sUserSpecifiedDBFolderPath = string.Empty;
        /// <summary>
        /// Type filter text: "All" means no filter (sent as null), any other value is one of the
        /// extension keys listed by InitTypesDropDown.
        /// </summary>
        private string _eUserSpecifiedType = "All";

        private string _sExportFileName = "";

        /// <summary>
        /// One data service serves the row count, every virtual-list page, statistics and export.
        /// LoadDataBase and ExportTo reconnect it before use; the paging handlers rely on the
        /// connection made by the last load.
        /// </summary>
        private LoggingDataService _oLDS;
        /// <summary>
        /// Only decides whether a failed connection in LoadDataBase shows a message box. The
        /// log-file events set it to true, and only Initialize sets it back to false.
        /// </summary>
        private bool _bDatabaseSelected = false;
        private eLevels _eUserSpecifiedLevel = eLevels.All;
        private eStatus _eUserSpecifiedStatus = eStatus.All;

        /// <summary>
        /// Gate for the drop-down click handlers, which ignore clicks until Initialize sets it to
        /// true at the end of its setup.
        /// </summary>
        private bool _bThroughIntializingUI = false;
        private eReset _eUserSpecifiedResetType = eReset.All;

        /// <summary>
        /// Null for the data service's default order; otherwise a sign followed by a column name,
        /// such as "+Date" or "-Source", built by lvLogging_ColumnClick and passed to every page
        /// fetch.
        /// </summary>
        private string m_sLoggingSort;

        /// <summary>
        /// Last chosen export format, remembered across exports; its lower-cased name also becomes
        /// the default file extension.
        /// </summary>
        private ExportLogFile.eFormat _eExportFormat = ExportLogFile.eFormat.CSV;
        private ExportLogFile.eScope _eExportScope = ExportLogFile.eScope.All;

        /// <summary>
        /// Window of ready-made list rows beginning at list index m_nFirstLoggingCacheItem; null
        /// means there is no window. ClearLoggingList drops it whenever the row set or order
        /// changes.
        /// </summary>
        private ListViewItem[] m_arLoggingCache;
        private int m_nFirstLoggingCacheItem;

        /// <summary>
        /// The final row is kept outside the window so that, once fetched, requests for it need no
        /// further query. m_nLastLoggingItemIndex is the row count minus one, so it is -1 for an
        /// empty result.
        /// </summary>
        private ListViewItem m_LastLoggingItem;
        private int m_nLastLoggingItemIndex;

        #endregion Class Member Declarations

        #region Construction/Destruction

        /// <summary>
        /// InitializeComponent has to come first, because Initialize fills drop-downs and sets
        /// properties on the controls created there.
        /// </summary>
        public LogsForm()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Fills the toolbar drop-downs from the enum names, sets their captions, then arms the
        /// click handlers. It also zeroes the pie chart, installs the file-type sorter and picks
        /// the default report sorting. It only prepares the data service and does not connect it.
        /// </summary>
        private void Initialize()
        {
            // Keeps the drop-down handlers inert while the menus are being built.
            _bThroughIntializingUI = false;

            DisplayInformationalMessage(false);

            _oLDS = new LoggingDataService();

            // Fill in Drop down boxes with items
            foreach (eLevels eLevel in Enum.GetValues(typeof(eLevels)))
            {
                tssbLevels.DropDown.Items.Add(eLevel.ToString());
            }

            foreach (eStatus eStat in Enum.GetValues(typeof(eStatus)))
            {
                tssbStatus.DropDown.Items.Add(eStat.ToString());
            }

            // m_RepData is a field initializer, so it already exists here. This first build only
            // lists what a fresh ReportingData holds; LoadTabs rebuilds the list after each load.
            InitTypesDropDown();

            foreach (eReset eType in Enum.GetValues(typeof(eReset)))
            {
                tssbReset.DropDown.Items.Add(eType.ToString());
            }

            // Initialize Pulldown text labels
            tssbLevels.Text = "Level: " + _eUserSpecifiedLevel.ToString();
            tssbStatus.Text = "Status: " + _eUserSpecifiedStatus.ToString();
            tssbTypes.Text = "Type: " + _eUserSpecifiedType;
            tssbReset.Text = "Reset: " + _eUserSpecifiedResetType.ToString();

            _bDatabaseSelected = false;

            tsbExport.Enabled = false;

            // From here on a drop-down click changes the filters and reloads.
            _bThroughIntializingUI = true;

            // Three slices, in the order skipped, copied, purged, as LoadDashboardTab_Diagram
            // later assigns them.
            circleDiagram.Percents = new double[] { 0, 0, 0 };

            lblFileType.Text = "";

            // Sub-item 1 is Copied Count, so file types start out ordered by most files copied.
            // The sorter compares the long stored in that sub-item's Tag, not its text.
            m_lvStatTypesColumnSorter.SortColumn = 1;
            m_lvStatTypesColumnSorter.Order = SortOrder.Descending;
            lvStatTypes.ListViewItemSorter = m_lvStatTypesColumnSorter;

            // Sets the default sort key that GetReportSorting hands to every report.
            rbSortByMessage.Checked = true;
        }

        #endregion Construction/Destruction

        #region HelperUtilitySupport Methods

        /// <summary>
        /// Rebuilds the Type menu with "All" first and then one entry per extension key in
        /// m_RepData. Clicking "All" later maps back to the no-filter sentinel, because the handler
        /// stores the clicked text as is.
        /// </summary>
        private void InitTypesDropDown()
        {
            // Suspending layout while the items are replaced avoids relaying the menu once per
            // added item.
            tssbTypes.DropDown.SuspendLayout();

            tssbTypes.DropDown.Items.Clear();

            tssbTypes.DropDown.Items.Add("All");

            foreach (string s in m_RepData.Extensions.Keys)
            {
                tssbTypes.DropDown.Items.Add(s);
            }

            tssbTypes.DropDown.ResumeLayout();
        }


        #endregion HelperUtilitySupport Methods



        #region Configuration Manager Methods

        /// <summary>
        /// Stores both managers, subscribes the load, delete and export handlers to the
        /// configuration manager's events, and shows the configured repository folder. Each call
        /// adds the three subscriptions again.
        /// </summary>
        public void InitializeConfigurationManager(ConfigurationManager oConfigManager, SOLVLicenseManager oSOLVManager)
        {
            SetConfigurationManager(oConfigManager);
            SetSOLVManager(oSOLVManager);

            m_oConfigurationManager.LogChangedEvent += new ConfigurationManager.LogChangedEventHandler(LoadSpecificLogFile);
            m_oConfigurationManager.LogDeleteRequestEvent += new ConfigurationManager.LogDeleteRequestEventHandler(DeleteSpecificLogFile);
            m_oConfigurationManager.LogExportRequestEvent += new ConfigurationManager.LogExportRequestEventHandler(ExportSpecificLogFile);

            _sDBFolderPath = m_oConfigurationManager.LoggingRepository;

            // A missing repository folder is created. If creation throws, the path is cleared so
            // the text box shows nothing and later connects use an empty folder.
            if (!Directory.Exists(_sDBFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(_sDBFolderPath);
                }
                catch (Exception e)
                {
                    string s = e.Message;
                    _sDBFolderPath = "";
                }
            }

            tbUserSelectedDatabase.Text = _sDBFolderPath;

            // The warning depends on the configuration just stored, so it is built only now.
            SetupLogPurgeWarning();
        }

        /// <summary>
        /// Builds the red caption from the PurgeLogs and PurgeLogsDays settings. With no
        /// configuration manager yet it returns and leaves the label's current text in place. When
        /// purging is off, the caption is cleared.
        /// </summary>
        private void SetupLogPurgeWarning()
        {
            if (m_oConfigurationManager == null)
            {
                return;
            }

            // Log purge will suggest deleting the old logs
            string sLogWarnCaption = string.Empty;
            // The flag is compared case-insensitively, so "TRUE" and "True" both enable the
            // warning.
            if (m_oConfigurationManager.PurgeLogs.ToLower() == "true")
            {
                // Fallback day count, used whenever the configured value cannot be parsed.
                int PurgeLogsDays = 10;
                try
                {
                    // Any parse failure (empty, non-numeric or out of range) is swallowed and
                    // keeps 10. For example, a setting of "7" gives "Logs older than 7 day(s) will
                    // be deleted."
                    PurgeLogsDays = Int32.Parse(m_oConfigurationManager.PurgeLogsDays);
                }
                catch (Exception)
                {
                }

                sLogWarnCaption = string.Format("Automatic log file purging is enabled. ");
                // Zero days is reported as deleting all previous logs rather than "older than 0
                // day(s)".
                if (PurgeLogsDays == 0)
                {
                    sLogWarnCaption += "All previous logs will be deleted.";
                }
                else
                {
                    sLogWarnCaption += string.Format("Logs older than {0} day(s) will be deleted.", PurgeLogsDays);
                }
            }

            lblPurgeWarn.Text = sLogWarnCaption;
        }

        /// <summary>
        /// LogChangedEvent handler. It splits the file path into a folder with a trailing separator
        /// and a bare file name, shows the folder, marks a database as chosen and loads every tab.
        /// A path that does not exist is ignored without any message.
        /// </summary>
        private void LoadSpecificLogFile(object sender, LogEventArgs e)
        {
            if (File.Exists(e.logfilename))
            {
                _sUserSpecifiedDBFolderPath = e.logfilename;
                _sDBFolderPath = GetDatabaseDirectoryName(_sUserSpecifiedDBFolderPath);
                _sDBFileName = GetDatabaseFileName(_sUserSpecifiedDBFolderPath);

                tbUserSelectedDatabase.Text = _sDBFolderPath;
                _bDatabaseSelected = true;

                LoadDataBase();
            }
        }

        /// <summary>
        /// LogDeleteRequestEvent handler. It only removes the file; the connection and the rows
        /// already shown are left as they are.
        /// </summary>
        private void DeleteSpecificLogFile(object sender, LogDeleteEventArgs e)
        {
            if (File.Exists(e.logfilename))
            {
                File.Delete(e.logfilename);
            }
        }

        /// <summary>
        /// LogExportRequestEvent handler. It records the file's location the same way as a load,
        /// but neither loads the tabs nor updates the text box before opening the export dialog.
        /// The export uses whatever filters are currently set.
        /// </summary>
        private void ExportSpecificLogFile(object sender, LogExportEventArgs e)
        {
            if (File.Exists(e.logfilename))
            {
                _sUserSpecifiedDBFolderPath = e.logfilename;
                _sDBFolderPath = GetDatabaseDirectoryName(_sUserSpecifiedDBFolderPath);
                _sDBFileName = GetDatabaseFileName(_sUserSpecifiedDBFolderPath);

                _bDatabaseSelected = true;

                ExportSpecificLogFile();
            }
        }


        #endregion Configuration Manager Methods



        #region Display Informational Messages

        private void SetInformationalMessage(string sInfo)
        {
            lblInformation.Text = sInfo;
        }

        /// <summary>
        /// The label sits over the log list and is shown only when the current filters match no
        /// rows.
        /// </summary>
        private void DisplayInformationalMessage(bool bShow)
        {
            lblInformation.Visible = bShow;
        }

        #endregion Display Informational Messages

        #region Logs ListView Loading + Virtual Lists

        /// <summary>
        /// Counts the rows that match the current filters, then resizes the virtual list to that
        /// count; rows arrive later through the cache handlers. The three filters become query
        /// arguments the same way in every query here. For example, Level Error, Status All and a
        /// chosen type become ("ERROR", null, that type).
        /// </summary>
        private void LoadLogsViewerTab()
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                long totalItems = _oLDS.CountJobMessages(
                    _eUserSpecifiedLevel == eLevels.All ? null : _eUserSpecifiedLevel.ToString().ToUpper(),
                    _eUserSpecifiedStatus == eStatus.All ? null : _eUserSpecifiedStatus.ToString(),
                    _eUserSpecifiedType == "All" ? null : _eUserSpecifiedType
                );
                

                // Clear the list and its cache
                ClearLoggingList();

                // Recorded before the list asks for rows, so the last-row shortcut and the clamp
                // in lvLogging_CacheVirtualItems use the new size.
                m_nLastLoggingItemIndex = (int)totalItems - 1;
                // Fill the list
                lvLogging.VirtualListSize = (int)totalItems;

                // Export stays disabled while reloading. If the count throws, the catch skips the
                // re-enable below, so the button stays off.
                tsbExport.Enabled = false;

                DisplayInformationalMessage(false);

                if (totalItems == 0)
                {
                    // The message names the level and status but not the type filter.
                    string strInfo = string.Format("There is no information for the level: {0} with a status: {1}."
                        , _eUserSpecifiedLevel.ToString()
                        , _eUserSpecifiedStatus.ToString()
                        );

                    SetInformationalMessage(strInfo);
                    DisplayInformationalMessage(true);
                }
                else
                {
                    // Selects the first row so the list opens with a current item.
                    lvLogging.SelectedIndices.Add(0);
                }

                lblTotalItems.Text = string.Format("Total items: {0}", totalItems);

                // Re-enabled even for zero rows, since the export then simply writes nothing.
                tsbExport.Enabled = true;
            }
            catch (Exception ee)
            {
                // Failures are written to the log manager rather than shown to the user; the
                // cursor below is still restored.
                m_oLogManager.LogFatal(ee, false);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Setting the size to zero first means the list stops asking for rows before the cached
        /// ones are dropped. Used for reloads, the Clear button and a repository change.
        /// </summary>
        private void ClearLoggingList()
        {
            lvLogging.VirtualListSize = 0;
            m_arLoggingCache = null;
            m_LastLoggingItem = null;
        }

        /// <summary>
        /// Answers the list's request for one row. It tries the cache window first, then the
        /// remembered final row, and otherwise fetches just that row with a page size of 1 at
        /// offset e.ItemIndex, using the current filters and sort.
        /// </summary>
        private void lvLogging_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Check if this is in the cache
            if (m_arLoggingCache != null && e.ItemIndex >= m_nFirstLoggingCacheItem && e.ItemIndex < (m_nFirstLoggingCacheItem + m_arLoggingCache.Length))
            {
                // Example: with the window starting at 800 and holding 300 items, index 950 is
                // read from slot 150.
                e.Item = m_arLoggingCache[e.ItemIndex - m_nFirstLoggingCacheItem];
                return;
            }

            // Cache is Miss
            // Optimization of just last entry on the list
            if (e.ItemIndex == m_nLastLoggingItemIndex && m_LastLoggingItem != null)
            {
                e.Item = m_LastLoggingItem;
                return;
            }

            // Create item
            DataSet ds = _oLDS.LoadJobMessages(
                    _eUserSpecifiedLevel == eLevels.All ? null : _eUserSpecifiedLevel.ToString().ToUpper(),
                    _eUserSpecifiedStatus == eStatus.All ? null : _eUserSpecifiedStatus.ToString(),
                    _eUserSpecifiedType == "All" ? null : _eUserSpecifiedType,
                    null,
                    1,
                    e.ItemIndex,
                    m_sLoggingSort
                );

            // The rows are read from the table named "Table" in the returned set; an empty table
            // leaves e.Item unset.
            DataTable dt = ds.Tables["Table"];
            if (dt.Rows.Count == 0)
            {
                return;
            }

            DataRow dr = dt.Rows[0];
            e.Item = CreateLoggingItem(dr);
            // The final row is remembered on its first fetch, so later requests for it skip the
            // query.
            if (e.ItemIndex == m_nLastLoggingItemIndex)
            {
                m_LastLoggingItem = e.Item;
            }
        }

        /// <summary>
        /// Preloads rows around the range the list is about to show. It widens the range by 200 on
        /// each side, clamps it to the first and last row, and fetches it in one query. Example: a
        /// request for 1000 to 1030 with 1100 rows loads 800 to 1099, 300 rows in all.
        /// </summary>
        private void lvLogging_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            // Load the cache with items
            if (m_arLoggingCache != null && e.StartIndex >= m_nFirstLoggingCacheItem && e.EndIndex <= (m_nFirstLoggingCacheItem + m_arLoggingCache.Length))
            {
                // A range already covered by the window needs no query.
                return;  //new request is within the cache, nothing to do
            }

            int nLoadStart = e.StartIndex - 200;
            if (nLoadStart < 0)
            {
                nLoadStart = 0;
            }

            int nLoadEnd = e.EndIndex + 200;
            if (nLoadEnd > m_nLastLoggingItemIndex)
            {
                nLoadEnd = m_nLastLoggingItemIndex;
            }
            // The window start is set before the fetch, so RetrieveVirtualItem maps indices
            // against the new window.
            m_nFirstLoggingCacheItem = nLoadStart;

            int nCount = nLoadEnd - nLoadStart + 1;
            m_arLoggingCache = new ListViewItem[nCount];

            DataSet ds = _oLDS.LoadJobMessages(
                    _eUserSpecifiedLevel == eLevels.All ? null : _eUserSpecifiedLevel.ToString().ToUpper(),
                    _eUserSpecifiedStatus == eStatus.All ? null : _eUserSpecifiedStatus.ToString(),
                    _eUserSpecifiedType == "All" ? null : _eUserSpecifiedType,
                    null,
                    nCount,
                    nLoadStart,
                    m_sLoggingSort
                );

            DataTable dt = ds.Tables["Table"];
            // Rows fill the array in query order, so slot i is list index m_nFirstLoggingCacheItem
            // + i.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                m_arLoggingCache[i] = CreateLoggingItem(dt.Rows[i]);
            }
        }

        /// <summary>
        /// Turns one database row into a list row whose columns match Date, Level, Logger, Status,
        /// Source and Message. The date is re-rendered in the current culture and the status picks
        /// the icon.
        /// </summary>
        private ListViewItem CreateLoggingItem(DataRow dr)
        {
            DateTime timeStamp;
            // Two stored layouts are accepted, "yyyy:MM:dd:HH:mm:ss" and "M/d/yyyy hh:mm:ss tt",
            // both parsed with the invariant culture.
            if (!DateTime.TryParseExact(dr["Date"].ToString(), "yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStamp))
            {
                if (!DateTime.TryParseExact(dr["Date"].ToString(), "M/d/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStamp))
                {
                    // A date in neither layout is shown as the current time, not left blank.
                    timeStamp = DateTime.Now;
                }
            }
            string logDate = timeStamp.ToString(CultureInfo.CurrentCulture);

            string strStatus = dr["Status"].ToString();

            // Determine image to load
            int nImageIndex = 0;
            // Indices follow the designer's imageList order: 0 copy, 1 document_delete, 2
            // document_error, 3 document_forbidden, 4 document. Any status not listed gets icon 0.
            switch (strStatus)
            {
                case "Copied":
                    nImageIndex = 0;
                    break;

                case "Purged":
                    nImageIndex = 1;
                    break;

                case "Error":
                    nImageIndex = 2;
                    break;

                case "Skipped":
                    nImageIndex = 3;
                    break;

                case "Info":
                    nImageIndex = 4;
                    break;

                default:
                    nImageIndex = 0;
                    break;
            }

            ListViewItem lvi = new ListViewItem(logDate, nImageIndex);

            lvi.SubItems.Add(dr["Level"].ToString());
            lvi.SubItems.Add(dr["Logger"].ToString());
            lvi.SubItems.Add(strStatus);
            lvi.SubItems.Add(dr["Source"].ToString());
            lvi.SubItems.Add(dr["Message"].ToString());

            return lvi;
        }


        /// <summary>
        /// Toggles or sets the server-side sort, then reloads the whole viewer tab, because every
        /// cached row follows the old order. Example: clicking Source gives "+Source", clicking it
        /// again gives "-Source", and clicking Level then gives "+Level".
        /// </summary>
        private void lvLogging_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Must stay in the same order as the designer's columns, since the clicked column
            // index picks the field name.
            string[] fields = {
                "Date",
                "Level",
                "Logger",
                "Status",
                "Source",
                "Message"
            };

            if (e.Column < 0 || e.Column > 5)
            {
                return;
            }

            // Substring(1) drops the sign, so a click on the column already sorted flips the
            // direction instead of restarting it.
            if (m_sLoggingSort != null && m_sLoggingSort.Substring(1) == fields[e.Column])
            {
                m_sLoggingSort = (m_sLoggingSort[0] == '-' ? "+" : "-") + fields[e.Column];
            }
            else
            {
                m_sLoggingSort = "+" + fields[e.Column];
            }

            LoadLogsViewerTab();
        }

        #endregion Logs ListView Loading + Virtual Lists

        #region Find the Log Repository

        /// <summary>
        /// Lets the user pick a new repository folder, shows it, drops the rows from the old one
        /// and saves the choice in the configuration. It does not load anything, and the current
        /// file name is kept. Every exception, including a missing configuration manager, is
        /// swallowed.
        /// </summary>
        private void btnFindDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                // Show the FolderBrowserDialog.
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.Description = "Select a Repository Folder";
                folderBrowserDialog1.SelectedPath = _sDBFolderPath;

                // A missing folder is created before the dialog opens; if that fails the dialog
                // still opens.
                if (!Directory.Exists(_sDBFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(_sDBFolderPath);
                    }
                    catch (Exception)
                    {
                        // Okay if this fails to create
                    }
                }

                DialogResult result = folderBrowserDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    _sDBFolderPath = folderBrowserDialog1.SelectedPath;

                    tbUserSelectedDatabase.Text = _sDBFolderPath;
                    // The rows shown belong to the previous repository, so they are cleared.
                    ClearLoggingList();

                    // Save the new values is config file
                    m_oConfigurationManager.UserSelectedNewLogRepository(_sDBFolderPath);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Find the Log Repository

        #region Get Log Database Name

        private string GetDatabaseDirectoryName(string sDBFolderPath)
        {
            // The result ends in the system's separator, so "X:\Logs\job.db" gives "X:\Logs\".
            string sDirectoryName = Path.GetDirectoryName(sDBFolderPath);
            // A folder that already ends in the separator is left as is; only others get one
            // appended.
            if (!sDirectoryName.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                sDirectoryName += Path.DirectorySeparatorChar;
            }
            return sDirectoryName;
        }

        private string GetDatabaseFileName(string sDBName)
        {
            return Path.GetFileName(sDBName);
        }

        #endregion Get Log Database Name

        #region Button Actions

        /// <summary>
        /// Parses the clicked text case-insensitively back to an eStatus, which works because the
        /// menu items are the enum names. It then reloads everything through LoadDataBase
        /// (reconnect, statistics, all tabs), not only the log list. A null clicked item falls back
        /// to All.
        /// </summary>
        private void tssbStatus_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_bThroughIntializingUI)
            {
                if (e.ClickedItem != null)
                {
                    _eUserSpecifiedStatus = (eStatus)Enum.Parse(typeof(eStatus), e.ClickedItem.Text.ToString(), true);
                }
                else
                {
                    _eUserSpecifiedStatus = eStatus.All;
                }

                tssbStatus.Text = "Status: " + _eUserSpecifiedStatus.ToString();
                LoadDataBase();
            }
        }

        /// <summary>
        /// Same flow as the status menu, for levels; the level is upper-cased only when queries are
        /// built.
        /// </summary>
        private void tssbLevels_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_bThroughIntializingUI)
            {
                if (e.ClickedItem != null)
                {
                    _eUserSpecifiedLevel = (eLevels)Enum.Parse(typeof(eLevels), e.ClickedItem.Text.ToString(), true);
                }
                else
                {
                    _eUserSpecifiedLevel = eLevels.All;
                }

                tssbLevels.Text = "Level: " + _eUserSpecifiedLevel.ToString();

                LoadDataBase();
            }
        }

        /// <summary>
        /// The type is stored as the clicked text, not parsed, so the "All" entry maps straight to
        /// the no-filter sentinel.
        /// </summary>
        private void tssbTypes_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_bThroughIntializingUI)
            {
                if (e.ClickedItem != null)
                {
                    _eUserSpecifiedType = e.ClickedItem.Text;
                }
                else
                {
                    _eUserSpecifiedType = "All";
                }

                tssbTypes.Text = "Type: " + _eUserSpecifiedType;

                LoadDataBase();
            }
        }

        /// <summary>
        /// All clears the sort and all three filters; Columns clears only the sort. Only the log
        /// viewer is reloaded, using the existing connection, so the dashboard and summary stay as
        /// they were. The caption keeps the last reset kind chosen.
        /// </summary>
        private void tssbReset_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (_bThroughIntializingUI)
            {
                if (e.ClickedItem != null)
                {
                    _eUserSpecifiedResetType = (eReset)Enum.Parse(typeof(eReset), e.ClickedItem.Text.ToString(), true);

                    if (_eUserSpecifiedResetType == eReset.All)
                    {
                        resetColumns();
                        resetPullDowns();
                    }
                    else
                    {
                        resetColumns();
                    }
                    tssbReset.Text = "Reset: " + _eUserSpecifiedResetType.ToString();

                    LoadLogsViewerTab();
                }
            }
        }

        /// <summary>
        /// Reconnects and rebuilds every tab with the current filters.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            LoadDataBase();
        }

        private void tsbExport_Click(object sender, EventArgs e)
        {
            ExportSpecificLogFile();
        }

        /// <summary>
        /// Empties only the on-screen list; the database is untouched, and Refresh brings the rows
        /// back.
        /// </summary>
        private void tsbClear_Click(object sender, EventArgs e)
        {
            ClearLoggingList();
        }


        private void resetColumns()
        {
            // Null makes the next query use the data service's default order.
            m_sLoggingSort = null;
        }

        /// <summary>
        /// Puts all three filters back to their no-filter values and updates their captions to
        /// match.
        /// </summary>
        private void resetPullDowns()
        {
            _eUserSpecifiedLevel = eLevels.All;
            tssbLevels.Text = "Level: " + _eUserSpecifiedLevel.ToString();

            _eUserSpecifiedStatus = eStatus.All;
            tssbStatus.Text = "Status: " + _eUserSpecifiedStatus.ToString();

            _eUserSpecifiedType = "All";
            tssbTypes.Text = "Type: " + _eUserSpecifiedType;
        }

        #endregion Button Actions

        #region Database Load
        private void btnReLoadDatabase_Click(object sender, EventArgs e)
        {
            LoadDataBase();
        }

        private void btnLoadDatabase_Click(object sender, EventArgs e)
        {
            LoadDataBase();
        }

        /// <summary>
        /// Connects with the current folder and file name and, on success, rebuilds all tabs under
        /// a wait cursor. A false result shows a message only after a specific log file was chosen,
        /// so failures before that stay silent. A thrown exception resets the cursor and shows its
        /// message.
        /// </summary>
        private void LoadDataBase()
        {
            try
            {
                if (_oLDS.ConnectToDatabase(_sDBFolderPath, _sDBFileName))
                {
                    Cursor = Cursors.WaitCursor;
                    LoadTabs();
                    Cursor = Cursors.Default;
                }
                else
                {
                    if (_bDatabaseSelected)
                    {
                        MessageBox.Show("Unable to connect to database!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception e)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Database Load

        #region Export
        /// <summary>
        /// Shows the export dialog until it ends in a successful OK or in Cancel. Any exception
        /// shows its message and the dialog opens again, and so does any other dialog result.
        /// </summary>
        private void ExportSpecificLogFile()
        {
            bool bQuit = false;
            while (!bQuit)
            {
                try
                {
                    ExportLogFile o = new ExportLogFile();
                    // The default name is the log file path with its extension replaced by the
                    // lower-cased format, so "job.db" with CSV becomes "job.csv".
                    o.FileName = Path.ChangeExtension(_sUserSpecifiedDBFolderPath, _eExportFormat.ToString().ToLower());

                    DialogResult res = o.ShowDialog();

                    if (res == DialogResult.OK)
                    {
                        _eExportFormat = o.Format;
                        _eExportScope = o.Scope;
                        _sExportFileName = o.FileName;

                        // The extension is forced to match the format again, so a typed "out.txt"
                        // with XML becomes "out.xml".
                        _sExportFileName = Path.ChangeExtension(_sExportFileName, _eExportFormat.ToString().ToLower());
                        if (!File.Exists(_sExportFileName))
                        {
                            // Creates an empty file and releases its handle at once; ExportTo then
                            // reopens it for writing.
                            File.Create(_sExportFileName).Close();
                        }

                        ExportTo();
                        bQuit = true;
                    }

                    if (res == DialogResult.Cancel)
                    {
                        bQuit = true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Writes the rows that match the current filters to _sExportFileName, as CSV lines or as
        /// an XML table. The reader gets -1, -1 and null in the places where the paged loads pass
        /// count, start and sort.
        /// </summary>
        private void ExportTo()
        {
            int numColumn = 0;      // The column of the entry being read (Data is first column)

            // Opened in overwrite mode before connecting, so a failed connection still leaves an
            // emptied file once finally closes the writer.
            StreamWriter streamFile = new StreamWriter(_sExportFileName, false);

            try
            {
                if (!_oLDS.ConnectToDatabase(_sDBFolderPath, _sDBFileName))
                {
                    MessageBox.Show("Unable to connect to database!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                using (SQLiteDataReader reader = _oLDS.CreateJobMessageReader(
                                            _eUserSpecifiedLevel == eLevels.All ? null : _eUserSpecifiedLevel.ToString().ToUpper(),
                                            _eUserSpecifiedStatus == eStatus.All ? null : _eUserSpecifiedStatus.ToString(),
                                            _eUserSpecifiedType == "All" ? null : _eUserSpecifiedType,
                                            null, -1, -1, null))
                {
                    // Rows are only written in the All scope. Any other choice leaves the
                    // truncated file empty.
                    if (_eExportFormat == ExportLogFile.eFormat.CSV)
                    {
                        // Each row becomes one line: every field is escaped with CsvField and
                        // joined with commas. Fields past index 6 add only their separating comma.
                        if (_eExportScope == ExportLogFile.eScope.All)
                        {
                            string sData = "";

                            //Deal with the results of the query.
                            try
                            {
                                while (reader.Read())
                                {
                                    // The column counter and line buffer restart for each row.
                                    numColumn = 0;
                                    sData = "";

                                    for (int n = 0; n < reader.FieldCount; n++)
                                    {
                                        if (numColumn <= 6)
                                        {
                                            sData += CsvField(reader.GetString(n));

                                            // At column 0 the buffer holds only the escaped date,
                                            // so it can be parsed and replaced with the same
                                            // current-culture text the viewer shows.
                                            if (numColumn == 0)
                                            {
                                                DateTime timeStamp;
                                                if (!DateTime.TryParseExact(sData, "yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStamp))
                                                {
                                                    if (!DateTime.TryParseExact(sData, "M/d/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeStamp))
                                                    {
                                                        timeStamp = DateTime.Now;
                                                    }
                                                }
                                                sData = CsvField(timeStamp.ToString(CultureInfo.CurrentCulture));
                                            }
                                        }

                                        numColumn++;

                                        if (n < reader.FieldCount - 1)
                                        {
                                            sData += ",";
                                        }
                                    }
                                    streamFile.WriteLine(sData);
                                }
                            }
                            catch (Exception e)
                            {
                                // A read or write failure ends the export after the lines already
                                // written, shows the message, and the finally block closes both
                                // objects.
                                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                streamFile.Close();
                                reader.Close();
                            }
                        }
                    }
                    else if (_eExportScope == ExportLogFile.eScope.All)
                    {
                        // XML holds the same rows and columns, as a table.
                        DataTable oTable = new DataTable("JobMessages");
                        // Load pulls every remaining row from the reader into the table, and
                        // WriteXml without a mode writes the data without a schema.
                        oTable.Load(reader);
                        oTable.WriteXml(streamFile);
                    }

                    streamFile.Close();
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                streamFile.Close();
            }
        }

        /// <summary>
        /// A field that holds a comma, a quote or a line break is quoted, with its quotes doubled.
        /// </summary>
        private static string CsvField(string sField)
        {
            // A plain field is returned unchanged. For example, a,b becomes "a,b" in quotes, and
            // say "x" becomes "say ""x""" in quotes.
            return sField.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? sField : "\"" + sField.Replace("\"", "\"\"") + "\"";
        }
        #endregion Export

        /// <summary>
        /// Rebuilding the caption whenever visibility changes keeps it in step with purge settings
        /// edited elsewhere.
        /// </summary>
        private void LogsForm_VisibleChanged(object sender, EventArgs e)
        {
            SetupLogPurgeWarning();
        }

        /// <summary>
        /// The order matters. Statistics are loaded first because the type menu, dashboard and
        /// summary read m_RepData. The log viewer then queries the database directly, and the
        /// report links are enabled last. If statistics fail, the message is shown and the tabs use
        /// whatever m_RepData holds.
        /// </summary>
        private void LoadTabs()
        {
            CollectStatistics();
            InitTypesDropDown();
            LoadDashboardTab();
            LoadSummaryTab();
            LoadLogsViewerTab();
            LoadReportsTab();
        }

        private void LoadDashboardTab()
        {
            LoadDashboardTab_Summary();
            LoadDashboardTab_FileTypes();
            LoadDashboardTab_Odometer();
            LoadDashboardTab_Diagram();
        }

        /// <summary>
        /// The first column is zero wide, so each row keeps an empty item text and puts its label
        /// and value in sub-items 1 and 2.
        /// </summary>
        private void LoadDashboardTab_Summary()
        {
            lvStatGeneral.Items.Clear();

            AddStatGeneralListItem("Job Name:", m_RepData.JobName);
            AddStatGeneralListItem("Job Start Time:", m_RepData.JobStartTime.ToString());
            if (m_RepData.Job != null)
            {
                bool first = true;

                if (m_RepData.Job.getSourcePaths() != null)
                {
                    foreach (string itrList in m_RepData.Job.getSourcePaths())
                    {
                        // Only the first path carries the label; the following paths get a blank
                        // label and line up under it.
                        AddStatGeneralListItem(first ? "Source Paths:" : "", itrList);
                        first = false;
                    }
                }

                first = true;
                if (m_RepData.Job.getTargetPaths() != null)
                {
                    foreach (string itrList in m_RepData.Job.getTargetPaths())
                    {
                        AddStatGeneralListItem(first ? "Target Paths:" : "", itrList);
                        first = false;
                    }
                }
            }

            AddStatGeneralListItem("Total processing time:", m_RepData.TotalProcessingTime);
            AddStatGeneralListItem("Number of errors:", m_RepData.Errors.ToString());
            // Computed as the square root of FileCopiedSize2 divided by FileCopied. For example, 4
            // files with FileCopiedSize2 of 400 give sqrt(100) = 10 bytes. Zero files copied shows
            // 0 instead of dividing by zero.
            AddStatGeneralListItem("Average file size:", HelperUtilitySupport.GetReadableBytes(m_RepData.FileCopied == 0 ? 0 : Math.Sqrt(m_RepData.FileCopiedSize2 / m_RepData.FileCopied)));
            AddStatGeneralListItem("Shares migrated:", m_RepData.ShareMigrated.ToString());
            AddStatGeneralListItem("Groups migrated:", m_RepData.GroupMigrated.ToString());
            AddStatGeneralListItem("Users migrated:", m_RepData.UserMigrated.ToString());

            if (m_RepData.Job != null)
            {
                // An empty map file path is shown as "None".
                AddStatGeneralListItem("Map file used:", m_RepData.Job.getFFMapFilePath() == string.Empty ? "None" : m_RepData.Job.getFFMapFilePath());
            }
        }

        /// <summary>
        /// Lists an aggregate row built from the job totals, then one row per extension, and orders
        /// them with the current sorter. The aggregate row is sorted along with the others rather
        /// than kept on top.
        /// </summary>
        private void LoadDashboardTab_FileTypes()
        {
            lvStatTypes.Items.Clear();

            ExtensionData data = new ExtensionData();
            data.sExt = m_sALL;
            data.nCopiedCount = m_RepData.FileCopied;
            data.nCopiedSize = m_RepData.FileCopiedSize;
            data.nSkippedCount = m_RepData.FileSkipped;
            data.nSkippedSize = m_RepData.FileSkippedSize;
            data.nPurgedCount = m_RepData.FilePurged;
            data.nPurgedSize = m_RepData.FilePurgedSize;
            AddStatTypesListItem(m_sALL, data);

            foreach (KeyValuePair<string, ExtensionData> entry in m_RepData.Extensions)
            {
                AddStatTypesListItem(entry.Key, entry.Value);
            }
            lvStatTypes.Sort();
        }

        /// <summary>
        /// Example: a JobSpeed of 5242880 divided by 1048576 (2 to the 20th) shows 5.0 on the
        /// gauge.
        /// </summary>
        private void LoadDashboardTab_Odometer()
        {
            // Get the result in MB/sec
            double result = m_RepData.JobSpeed / 1048576.0;
            odometerCtl.Value = result;
        }

        /// <summary>
        /// Fills the pie chart for the selected file type, by count or by size. The aggregate label
        /// uses the job totals, any other label looks up its extension, and an empty selection
        /// leaves every slice at zero. Example: copied 6, skipped 3, purged 1 give a total of 10,
        /// so Percents becomes {30, 60, 10} in skipped, copied, purged order, matching TipTitles.
        /// </summary>
        private void LoadDashboardTab_Diagram()
        {
            double skipped = 0;
            double copied = 0;
            double purged = 0;

            if (m_sFileType != string.Empty)
            {
                if (m_sFileType == m_sALL)
                {
                    if (m_sDiagType == "count")
                    {
                        copied = m_RepData.FileCopied;
                        skipped = m_RepData.FileSkipped;
                        purged = m_RepData.FilePurged;
                    }
                    else if (m_sDiagType == "size")
                    {
                        copied = m_RepData.FileCopiedSize;
                        skipped = m_RepData.FileSkippedSize;
                        purged = m_RepData.FilePurgedSize;
                    }

                    lblFileType.Text = "All files";
                }
                else
                {
                    // Any other selected label is used as an extension key, which works because
                    // the list rows are named by those keys.
                    ExtensionData data = m_RepData.Extensions[m_sFileType];

                    if (m_sDiagType == "count")
                    {
                        copied = data.nCopiedCount;
                        skipped = data.nSkippedCount;
                        purged = data.nPurgedCount;
                    }
                    else if (m_sDiagType == "size")
                    {
                        copied = data.nCopiedSize;
                        skipped = data.nSkippedSize;
                        purged = data.nPurgedSize;
                    }

                    lblFileType.Text = m_sFileType;
                }
            }

            double total = copied + skipped + purged;
            if (total > 0)
            {
                circleDiagram.TipTitles = new string[] { "Skipped", "Copied", "Purged" };

                if (m_sDiagType == "count")
                {
                    // Counts are held as doubles for the percentage math, so they are cast back to
                    // int for the tip text.
                    circleDiagram.TipTexts = new string[] { ((int)skipped).ToString() + " file(s)", ((int)copied).ToString() + " file(s)", ((int)purged).ToString() + " file(s)" };
                }
                else if (m_sDiagType == "size")
                {
                    circleDiagram.TipTexts = new string[] { HelperUtilitySupport.GetReadableBytes(skipped), HelperUtilitySupport.GetReadableBytes(copied), HelperUtilitySupport.GetReadableBytes(purged) };
                }

                copied = (copied * 100) / total;
                skipped = (skipped * 100) / total;
                purged = (purged * 100) / total;

                circleDiagram.Percents = new double[] { skipped, copied, purged };
            }
            else
            {
                // With nothing to show, the chart is zeroed and the type caption is cleared.
                circleDiagram.Percents = new double[] { 0, 0, 0 };
                lblFileType.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clears the list, then adds the statistics section followed by the job configuration
        /// section.
        /// </summary>
        private void LoadSummaryTab()
        {
            ulvReports.Items.Clear();

            LoadSummaryTab_JobStatistics();
            LoadSummaryTab_JobConfig();
        }

        /// <summary>
        /// The last argument of AddReportListItem is the indent level; nested detail rows use 1 and
        /// deeper rows 2 or 3.
        /// </summary>
        private void LoadSummaryTab_JobStatistics()
        {
            AddReportListItem("Total processing time", m_RepData.TotalProcessingTime, 0);
            AddReportListItem("Job speed", m_RepData.JobSpeedText, 0);
            AddReportListItem("Number of errors", m_RepData.Errors.ToString(), 0);
            AddReportListItem("Number of files copied", m_RepData.FileCopied.ToString(), 0);
            AddReportListItem("Total size of files copied", HelperUtilitySupport.GetReadableBytes(m_RepData.FileCopiedSize), 0);
            AddReportListItem("Average file size copied", HelperUtilitySupport.GetReadableBytes(m_RepData.FileCopied == 0 ? 0 : Math.Sqrt(m_RepData.FileCopiedSize2 / m_RepData.FileCopied)), 0);
            AddReportListItem("Number of files skipped", m_RepData.FileSkipped.ToString(), 0);
            AddReportListItem("Total size of files skipped", HelperUtilitySupport.GetReadableBytes(m_RepData.FileSkippedSize), 0);
            AddReportListItem("Number of files purged", m_RepData.FilePurged.ToString(), 0);
            AddReportListItem("Total size of files purged", HelperUtilitySupport.GetReadableBytes(m_RepData.FilePurgedSize), 0);
            AddReportListItem("Number of folders skipped", m_RepData.FolderSkipped.ToString(), 0);
            AddReportListItem("Number of folders purged", m_RepData.FolderPurged.ToString(), 0);
            AddReportListItem("Number of shares migrated", m_RepData.ShareMigrated.ToString(), 0);
            AddReportListItem("Number of shares skipped", m_RepData.ShareSkipped.ToString(), 0);
            AddReportListItem("Number of groups migrated", m_RepData.GroupMigrated.ToString(), 0);
            AddReportListItem("Number of groups skipped", m_RepData.GroupSkipped.ToString(), 0);
            AddReportListItem("Number of users migrated", m_RepData.UserMigrated.ToString(), 0);
            AddReportListItem("Number of users skipped", m_RepData.UserSkipped.ToString(), 0);

            if (m_RepData.Extensions.Count > 0)
            {
                AddReportListItem("Summary of file types:", "", 0);

                foreach (KeyValuePair<string, ExtensionData> entry in m_RepData.Extensions)
                {
                    // Each extension row shows its copied count in parentheses and its copied size
                    // as the value.
                    AddReportListItem(entry.Key + " (" + entry.Value.nCopiedCount + ")", HelperUtilitySupport.GetReadableBytes(entry.Value.nCopiedSize) + " copied", 1);
                }
            }

            if (m_RepData.MappedFolders.Count > 0)
            {
                AddReportListItem("Folder mapped:", "", 0);

                foreach (KeyValuePair<string, string> entry in m_RepData.MappedFolders)
                {
                    AddReportListItem(entry.Key, entry.Value, 1);
                }
            }

            if (m_RepData.MappedFiles.Count > 0)
            {
                AddReportListItem("Files mapped:", "", 0);

                foreach (KeyValuePair<string, string> entry in m_RepData.MappedFiles)
                {
                    AddReportListItem(entry.Key, entry.Value, 1);
                }
            }

            // A blank row separates the statistics from the configuration that follows.
            AddReportListItem("", "", 0);
        }

        /// <summary>
        /// Renders the job's settings as label/value rows, with dependent settings indented under
        /// their parent and shown only when the parent is on. Numeric option codes are shown by
        /// comparing the code against each row's value, so a code that matches none leaves every
        /// row of its group FALSE.
        /// </summary>
        private void LoadSummaryTab_JobConfig()
        {
            AddReportListItem("Job Name", m_RepData.JobName, 0);

            Job _jData = m_RepData.Job;
            if (_jData != null)
            {
                bool first = true;

                if (_jData.getSourcePaths() != null)
                {
                    foreach (string itrList in _jData.getSourcePaths())
                    {
                        AddReportListItem(first ? "Source Paths:" : "", itrList, 0);
                        first = false;
                    }
                }
                
                first = true;
                if (_jData.getTargetPaths() != null)
                {
                    foreach (string itrList in _jData.getTargetPaths())
                    {
                        AddReportListItem(first ? "Target Paths:" : "", itrList, 0);
                        first = false;
                    }
                }

                AddReportListItem("Create initial source folder under target folder", _jData.getCreateInitalDirectory() ? "TRUE" : "FALSE", 0);

                AddReportListItem("", "", 0);
                // Copy option 2 is the changed-files-only mode; any other value is reported as
                // copy-all on the row below.
                AddReportListItem("Copy only changed source files to target", _jData.getCopyOption() == 2 ? "TRUE" : "FALSE", 0);
                if (_jData.getCopyOption() == 2)
                {
                    AddReportListItem("Ignore NTFS/FAT time differences up to 2 seconds", _jData.getFatFileTransfer() ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Always copy permissions even on skipped files", _jData.getAlwaysCopyPerms() ? "TRUE" : "FALSE", 1);
                }
                
                AddReportListItem("Copy all files from source to target", _jData.getCopyOption() != 2 ? "TRUE" : "FALSE", 0);
                AddReportListItem("Synchronize target with source (purge orphaned files/folders)", _jData.getSync() ? "TRUE" : "FALSE", 0);
                if (_jData.getSync())
                {
                    AddReportListItem("Purge files/folders starting with target folder", _jData.getSyncStartingAtRoot() ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Purge files/folders starting with subfolders", !_jData.getSyncStartingAtRoot() ? "TRUE" : "FALSE", 1);
                }

                AddReportListItem("Override security on Access Denied", _jData.getOverrideSecurity() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Dont copy permissions (copy data only)", _jData.getDontCopyPermissions() ? "TRUE" : "FALSE", 0);
                if (_jData.getLogFileName() != string.Empty)
                {
                    AddReportListItem("Log file name", _jData.getLogFileName(), 1);
                    AddReportListItem("Verbose logging", _jData.getVerboseLogging() ? "TRUE" : "FALSE", 1);
                }

                AddReportListItem("", "", 0);
                AddReportListItem("Use map file", _jData.getFFMapFilePath() != string.Empty ? "TRUE" : "FALSE", 0);
                if (_jData.getFFMapFilePath() != string.Empty)
                {
                    AddReportListItem("Map file path", _jData.getFFMapFilePath(), 1);
                }

                AddReportListItem("Allow copy of encrypted files as unencrypted if encryption fails", _jData.getCopyEncryptedFiles() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Copy offline/stub files", _jData.getCopyOfflineFiles() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Sync archive bit on source and target", _jData.getSetTargetArchiveBit() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Clear archive bit on source after copying", _jData.getClearSourceArchiveBit() ? "TRUE" : "FALSE", 0);

                AddReportListItem("", "", 0);
                AddReportListItem("Reset last accessed date on source files", _jData.getResetSourceLAD() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Synchronize last accessed and created date on target files w/source", _jData.getSyncTargetDates() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Synchronize last accessed and created date on target folders w/source", _jData.getResetAttributesOnTargetFolder() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Verify copy", _jData.getVerifyFileCopy() ? "TRUE" : "FALSE", 0);
                AddReportListItem("Thread count", _jData.getThreadCount().ToString(), 0);
                AddReportListItem("Batch count", _jData.getBatchCount().ToString(), 0);
                AddReportListItem("Batch size", _jData.getBatchSize().ToString() + " MB", 0);
                AddReportListItem("Inter-packet gap", _jData.getInterPacketGap().ToString() + " ms", 0);
                
                AddReportListItem("Retry on locked file", _jData.getRetryOnCopyFailed() ? "TRUE" : "FALSE", 0);
                if (_jData.getRetryOnCopyFailed())
                {
                    AddReportListItem("Retry attempts", _jData.getRetryAttempts().ToString(), 1);
                    AddReportListItem("Minutes between retries", _jData.getMinBetweenRetries().ToString(), 1);
                }
                
                // Compression codes 1, 2 and 3 each light one of three rows; other codes show all
                // three FALSE.
                AddReportListItem("Never compress target files",                     _jData.getCompressionOption() == 1 ? "TRUE" : "FALSE", 0);
                AddReportListItem("Always compress target files",                    _jData.getCompressionOption() == 2 ? "TRUE" : "FALSE", 0);
                AddReportListItem("Compress target file if source is compressed",    _jData.getCompressionOption() == 3 ? "TRUE" : "FALSE", 0);
                AddReportListItem("SID history", _jData.getMigrateSidHistory() ? "TRUE" : "FALSE", 0);
                if (_jData.getMigrateSidHistory())
                {
                    AddReportListItem("LDAP domain path", _jData.getADStartPath(), 1);
                }

                AddReportListItem("Send email notification", _jData.getSendEmailNotification() ? "TRUE" : "FALSE", 0);
                if (_jData.getSendEmailNotification())
                {
                    AddReportListItem("When job completes",              _jData.getSendEmailAtJobCompletion() ? "TRUE" : "FALSE",    1);
                    AddReportListItem("If job has not completed by",     _jData.getSendEmailAtDateElapsed() ? "TRUE" : "FALSE",      1);
                    if (_jData.getSendEmailAtDateElapsed())
                    {
                        AddReportListItem("Completion date", _jData.getJobCompletionDate().ToString(), 2);
                    }

                    AddReportListItem("If job has not completed within", _jData.getSendEmailAtTimeElapsed() ? "TRUE" : "FALSE",    1);
                    if (_jData.getSendEmailAtTimeElapsed())
                    {
                        AddReportListItem("Completion time", _jData.getJobCompletionTime(), 2);
                    }

                    first = true;
                    if (_jData.getEmailRecipients() != null)
                    {
                        foreach (string itrList in _jData.getEmailRecipients())
                        {
                            AddReportListItem(first ? "Email recipients:" : "", itrList, 1);
                            first = false;
                        }
                    }
                    
                    AddReportListItem("Email subject line", _jData.getEmailSubjectLine(), 1);
                }

                AddReportListItem("", "", 0);
                AddReportListItem("Migrate file shares to destination server", _jData.getMigrateShares() ? "TRUE" : "FALSE", 0);
                if (_jData.getMigrateShares())
                {
                    AddReportListItem("If the share name already exists ...", "", 1);
                    // Share action codes 1, 2, 4 and 5 map to skip, overwrite, prefix and suffix;
                    // the prefix/suffix text is shown only for 4 or 5.
                    AddReportListItem("Skip it (ignore)", _jData.getSharesAction() == 1 ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Overwrite (remove old share, create new one)", _jData.getSharesAction() == 2 ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Add the prefix", _jData.getSharesAction() == 4 ? "TRUE" : "FALSE", 2);
                    if (_jData.getSharesAction() == 4)
                    {
                        AddReportListItem("Share prefix", _jData.getSharesPrePostFix(), 3);
                    }
                    AddReportListItem("Add the suffix", _jData.getSharesAction() == 5 ? "TRUE" : "FALSE", 2);
                    if (_jData.getSharesAction() == 5)
                    {
                        AddReportListItem("Share suffix", _jData.getSharesPrePostFix(), 3);
                    }

                    AddReportListItem("Cluster group name", _jData.getClusterGroupName() == string.Empty ? "N/A" : _jData.getClusterGroupName(), 1);
                }

                AddReportListItem("", "", 0);
                AddReportListItem("Migrate local groups/users to destination server", _jData.getMigrateLocalGroups() ? "TRUE" : "FALSE", 0);
                if (_jData.getMigrateLocalGroups())
                {
                    AddReportListItem("Migrate the following:", "", 1);
                    AddReportListItem("Local groups", _jData.getMigrateLocalGroups() ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Local users", _jData.getIncludeLocalUsers() ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Copy only local groups and users", _jData.getCopyOnlyLocalGroupsAndUsers() ? "TRUE" : "FALSE", 2);

                    // Only whether a password was set is shown, never the password itself.
                    AddReportListItem("Password provided for migrated user accounts", _jData.getNewUserPassword() != string.Empty ? "TRUE" : "FALSE", 2);
                    AddReportListItem("DestinationOU", _jData.getDestinationOU(), 1);

                    AddReportListItem("Perform action", _jData.getGroupAlwaysAction() > 0 ? "TRUE" : "FALSE",  1);
                    if (_jData.getGroupAlwaysAction() > 0)
                    {
                        // Group-always action 1 shows the text as a prefix and 2 as a suffix; the
                        // other row shows "N/A".
                        AddReportListItem("Add the prefix", (_jData.getGroupAlwaysAction() == 1) ? _jData.getGroupAlwaysPrePostFix() : "N/A", 2);
                        AddReportListItem("Add the suffix", (_jData.getGroupAlwaysAction() == 2) ? _jData.getGroupAlwaysPrePostFix() : "N/A", 2);
                    }

                    AddReportListItem("If the local group/user name already exists ...", "", 1);
                    // Group action codes 1, 2 and 6 are flags, while 4 and 5 show the prefix or
                    // suffix text instead of TRUE.
                    AddReportListItem("Use the existing group/user", _jData.getGroupsAction() == 1 ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Add members of the source group to existing group", _jData.getGroupsAction() == 2 ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Synchronize target members with source members", _jData.getGroupsAction() == 6 ? "TRUE" : "FALSE", 2);
                    AddReportListItem("Add the prefix", _jData.getGroupsAction() == 4 ? _jData.getGroupsPrePostfix() : "N/A", 2);
                    AddReportListItem("Add the suffix", _jData.getGroupsAction() == 5 ? _jData.getGroupsPrePostfix() : "N/A", 2);
                    AddReportListItem("Dont append members to target server's BUILTIN groups", _jData.getBuiltinDontAppendMembers() ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Use map file", _jData.getMapFilePath() != string.Empty ? "TRUE" : "FALSE", 1);
                    if (_jData.getMapFilePath() != string.Empty)
                    {
                        AddReportListItem("Map file path", _jData.getMapFilePath(), 2);
                    }
                }

                AddReportListItem("", "", 0);
                AddReportListItem("Apply filter to the file", _jData.getFilterFiles() ? "TRUE" : "FALSE", 0);
                if (_jData.getFilterFiles())
                {
                    if (_jData.getFileFilters() != null)
                    {
                        first = true;
                        foreach (string itrList in _jData.getFileFilters())
                        {
                            AddReportListItem(first ? "Filters:" : "", itrList, 1);
                            first = false;
                        }
                    }

                    // Filter option 1 includes matching files and 2 excludes them.
                    AddReportListItem("Include files that match the filters", _jData.getFilterOption() == 1 ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Exclude files that match the filters", _jData.getFilterOption() == 2 ? "TRUE" : "FALSE", 1);
                }

                AddReportListItem("Exclude folders", _jData.getFilterExcludePaths() ? "TRUE" : "FALSE", 0);
                if (_jData.getFilterExcludePaths())
                {
                    if (_jData.getFolderExcludePaths() != null)
                    {
                        first = true;
                        foreach (string itrList in _jData.getFolderExcludePaths())
                        {
                            AddReportListItem(first ? "Folders:" : "", itrList, 1);
                            first = false;
                        }
                    }
                }

                AddReportListItem("Filter files by specified date", _jData.getFilterBySpecifiedDate() ? "TRUE" : "FALSE", 0);
                if (_jData.getFilterBySpecifiedDate())
                {
                    AddReportListItem("Include files created between dates", _jData.getFilterByCreatedDate() ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Include files modified between dates", _jData.getFilterByModifiedDate() ? "TRUE" : "FALSE", 1);
                    AddReportListItem("Include files last accessed between dates", _jData.getFilterByLastAccessedDate() ? "TRUE" : "FALSE", 1);
                    // Both dates come from the modified-date bounds, whichever date kinds are
                    // switched on.
                    AddReportListItem("Start date", _jData.getMinModifiedDate().ToString(), 1);
                    AddReportListItem("End date", _jData.getMaxModifiedDate().ToString(), 1);
                }
                // The size range counts as on only when both bounds are above zero.
                AddReportListItem("Include files between the sizes", (_jData.getMinFileSize() > 0 && _jData.getMaxFileSize() > 0) ? "TRUE" : "FALSE", 0);
                if (_jData.getMinFileSize() > 0 && _jData.getMaxFileSize() > 0)
                {
                    AddReportListItem("Min size", _jData.getMinFileSize().ToString() + " KB", 1);
                    AddReportListItem("Max size", _jData.getMaxFileSize().ToString() + " KB", 1);
                }

                AddReportListItem("Limit folder recursion depth", _jData.getRecurseDepth() > 0 ? "TRUE" : "FALSE", 0);
                if (_jData.getRecurseDepth() > 0)
                {
                    AddReportListItem("Folder depth", _jData.getRecurseDepth().ToString(), 1);
                }
            }
        }

        /// <summary>
        /// Enables the six links the designer creates disabled, now that a database is loaded; the
        /// two license links start enabled.
        /// </summary>
        private void LoadReportsTab()
        {
            btnSummaryReport.Enabled = true;
            btnSkippedReport.Enabled = true;
            btnPurgedReport.Enabled = true;
            btnLguReport.Enabled = true;
            btnErrorsReport.Enabled = true;
            btnVerifyReport.Enabled = true;
        }

        /// <summary>
        /// Statistics snapshot shared by the type menu, dashboard and summary. It is created with
        /// the form and refilled in place by CollectStatistics, so it is never null.
        /// </summary>
        private ReportingData m_RepData = new ReportingData();

        /// <summary>
        /// Refills m_RepData from the current connection. A failure is shown, and the tabs are then
        /// built from whatever the object holds.
        /// </summary>
        private void CollectStatistics()
        {
            try
            {
                m_RepData.Load(_oLDS);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The item text stays empty because column 0 is zero wide; the name and value fill the two
        /// visible columns.
        /// </summary>
        private void AddStatGeneralListItem(string name, string value)
        {
            ListViewItem i = new ListViewItem();
            i.SubItems.Add(name);
            i.SubItems.Add(value);
            lvStatGeneral.Items.Add(i);
        }

        /// <summary>
        /// Each numeric sub-item keeps its raw value in Tag, so size columns sort by bytes and not
        /// by formatted text such as "900 KB" against "1.2 MB". The comparer unboxes these Tags as
        /// long.
        /// </summary>
        private void AddStatTypesListItem(string name, ExtensionData data)
        {
            int nImageIndex = 0;

            ListViewItem i = new ListViewItem(name, nImageIndex);

            ListViewItem.ListViewSubItem lvsi = null;

            lvsi = i.SubItems.Add(data.nCopiedCount.ToString());
            lvsi.Tag = data.nCopiedCount;
            lvsi = i.SubItems.Add(HelperUtilitySupport.GetReadableBytes(data.nCopiedSize));
            lvsi.Tag = data.nCopiedSize;

            lvsi = i.SubItems.Add(data.nSkippedCount.ToString());
            lvsi.Tag = data.nSkippedCount;
            lvsi = i.SubItems.Add(HelperUtilitySupport.GetReadableBytes(data.nSkippedSize));
            lvsi.Tag = data.nSkippedSize;

            lvsi = i.SubItems.Add(data.nPurgedCount.ToString());
            lvsi.Tag = data.nPurgedCount;
            lvsi = i.SubItems.Add(HelperUtilitySupport.GetReadableBytes(data.nPurgedSize));
            lvsi.Tag = data.nPurgedSize;

            lvStatTypes.Items.Add(i);

            // Reselecting the previously chosen type raises SelectedIndexChanged, which redraws
            // the pie chart for it.
            if (name == m_sFileType)
            {
                i.Selected = true;
            }
        }

        /// <summary>
        /// Records the selected row's text (an extension key or the aggregate label) as the chart's
        /// file type, or an empty string when nothing is selected, then redraws the chart.
        /// </summary>
        private void lvStatTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvStatTypes.SelectedItems.Count == 0)
            {
                m_sFileType = string.Empty;
            }
            else
            {
                ListViewItem i = lvStatTypes.SelectedItems[0];
                m_sFileType = i.Text;
            }

            LoadDashboardTab_Diagram();
        }

        /// <summary>
        /// Starts on the aggregate label so the first load charts all files; m_sDiagType is "count"
        /// or "size", taken from the radio buttons' Tags.
        /// </summary>
        private string m_sFileType = m_sALL;
        private string m_sDiagType = "count";

        /// <summary>
        /// CheckedChanged fires for both radios on a switch; checking Checked lets only the newly
        /// checked one redraw.
        /// </summary>
        private void rbFilesByCount_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFilesByCount.Checked)
            {
                m_sDiagType = rbFilesByCount.Tag as string;
                LoadDashboardTab_Diagram();
            }
        }

        private void rbFilesBySize_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFilesBySize.Checked)
            {
                m_sDiagType = rbFilesBySize.Tag as string;
                LoadDashboardTab_Diagram();
            }
        }

        /// <summary>
        /// Indents the label by four spaces per level and puts the value in the first sub-item
        /// column. A blank label always gets level 0, so separator rows are empty. Example: level 2
        /// prefixes eight spaces.
        /// </summary>
        private void AddReportListItem(string name, string value, int tab = 0)
        {
            if (name == string.Empty)
            {
                tab = 0;
            }

            string s = new string(' ', tab * 4) + name;
            Infragistics.Win.UltraWinListView.UltraListViewItem i = ulvReports.Items.Add(null, s);
            i.SubItems[0].Value = value;
        }

        /// <summary>
        /// One sorter instance is shared: Initialize installs it on the list and each column click
        /// changes its column and order.
        /// </summary>
        private StatTypesColumnSorter m_lvStatTypesColumnSorter = new StatTypesColumnSorter();

        #region Class ListViewItemComparer

        /// <summary>
        /// Orders file-type rows: column 0 by the row text, every other column by the long stored
        /// in the sub-item's Tag. Descending order negates the result.
        /// </summary>
        public class StatTypesColumnSorter : IComparer
        {
            private int m_columnToSort;
            private SortOrder m_orderOfSort;

            public int SortColumn
            {
                get { return m_columnToSort; }
                set { m_columnToSort = value; }
            }

            public SortOrder Order
            {
                get { return m_orderOfSort; }
                set { m_orderOfSort = value; }
            }

            public StatTypesColumnSorter()
            {
                // Initialize the column to '0'.
                m_columnToSort = 0;

                // Initialize the sort order to 'none'.
                m_orderOfSort = SortOrder.None;
            }

            public int Compare(Object x, Object y)
            {
                int compareResult = 0;

                // Cast the objects to be compared to ListViewItem objects.
                ListViewItem listviewX = (ListViewItem)x;
                ListViewItem listviewY = (ListViewItem)y;

                // Compare the two items.
                if (m_columnToSort == 0)
                {
                    // string.Compare here uses the current culture's ordering.
                    compareResult = string.Compare(listviewX.Text, listviewY.Text);
                }
                else
                {
                    // The unboxing cast requires every Tag to hold a boxed long, as
                    // AddStatTypesListItem stores them.
                    long a = (long)listviewX.SubItems[m_columnToSort].Tag;
                    long b = (long)listviewY.SubItems[m_columnToSort].Tag;

                    // The three tests together give -1, 0 or 1, the sign of a minus b, without a
                    // subtraction that could overflow.
                    if (a == b)
                    {
                        compareResult = 0;
                    }

                    if (a > b)
                    {
                        compareResult = 1;
                    }

                    if (a < b)
                    {
                        compareResult = -1;
                    }
                }

                // Calculate correct return value based on object comparison.
                if (m_orderOfSort == SortOrder.Descending)
                {
                    compareResult = -compareResult;
                }

                return compareResult;
            }
        }
        #endregion Class ListViewItemComparer

        /// <summary>
        /// A click on the current column flips its direction, and a click on another column sorts
        /// it ascending. Example: from column 1 descending, clicking 1 gives ascending and then
        /// clicking 3 gives column 3 ascending. With no rows, the click leaves the sort settings
        /// unchanged.
        /// </summary>
        private void lvStatTypes_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Perform the sort with these new sort options.
            if (lvStatTypes.Items.Count > 0)
            {
                if (e.Column == m_lvStatTypesColumnSorter.SortColumn)
                {
                    if (m_lvStatTypesColumnSorter.Order == SortOrder.Ascending)
                    {
                        m_lvStatTypesColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        m_lvStatTypesColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    m_lvStatTypesColumnSorter.SortColumn = e.Column;
                    m_lvStatTypesColumnSorter.Order = SortOrder.Ascending;
                }

                lvStatTypes.Sort();
            }
        }

        /// <summary>
        /// Returns the checked radio's Tag, "Message" or "Source", as the report sort key, or an
        /// empty string if neither is checked.
        /// </summary>
        private string GetReportSorting()
        {
            if (rbSortByMessage.Checked)
            {
                return rbSortByMessage.Tag as string;
            }
            else if (rbSortBySource.Checked)
            {
                return rbSortBySource.Tag as string;
            }
            else
            {
                return "";
            }
        }

        private void btnReport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            LinkPanel oLP = sender as LinkPanel;
            // Each link's Tag is the report key handed to the report manager, for example "errors"
            // or "licensed_server".
            string sRep = oLP.Tag as string;

            ViewReport(sRep);
        }

        /// <summary>
        /// Looks up the report by key, points it at the current folder and file, applies the chosen
        /// sorting and previews it under a wait cursor.
        /// </summary>
        private void ViewReport(string sType)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                // Any failure to find, configure or preview a report is shown. The cursor is
                // still restored below.
                IReport r = ReportManager.Instance.GetReport(sType);
                // Uses the same location as the viewer; the file name stays empty until a log file
                // has come through a load or export event.
                r.SetDB(_sDBFolderPath, _sDBFileName);

                r.SetSorting(GetReportSorting());

                r.Preview();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Cursor = Cursors.Default;
        }
    }
}
