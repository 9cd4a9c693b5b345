/*
 * Loads one job's totals from its log database over a single connection, in a fixed order. File
 * counts and sizes come from grouping the message rows that carry a size by status and kind. The
 * speed is then worked out from the copied size and the job's times, and the two mapping tables
 * are read into dictionaries. Each step resets the figures it owns before reading, so a second
 * Load replaces the first rather than adding to it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;

using SolneLio.SecureCopy.SCYCore;
using SolneLio.SecureCopy.DAL;

namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// The figures of one job that the Dashboard and Summary tabs show, read from its log
    /// database. Until Load, every figure is zero and every table empty.
    /// </summary>
    public class ReportingData
    {
        #region Properties

        /// <summary>
        /// Starts as an empty string rather than null, and LoadJob sets it back to empty when the
        /// Job table has no row.
        /// </summary>
        public string JobName { get; private set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue when the Job table has no row or its start text does not parse.
        /// </summary>
        public DateTime JobStartTime { get; private set; }
        /// <summary>The job's settings, or null when the log holds none.</summary>
        public Job Job { get; private set; }

        /// <summary>
        /// Holds TimeSpan.ToString of end minus start. For example, 1 h 2 min 3 s gives "01:02:03".
        /// </summary>
        public string TotalProcessingTime { get; private set; } = string.Empty;
        /// <summary>Bytes copied a second.</summary>
        public double JobSpeed { get; private set; }
        /// <summary>
        /// Never empty after Load: with no Job row it is the readable form of speed 0.
        /// </summary>
        public string JobSpeedText { get; private set; } = string.Empty;

        /// <summary>
        /// These six figures count only rows whose Size is set and whose Status is Copied, Skipped
        /// or Purged.
        /// </summary>
        public long FileCopied { get; private set; }
        public long FileCopiedSize { get; private set; }
        /// <summary>The sum of the squares of the copied files' sizes.</summary>
        public double FileCopiedSize2 { get; private set; }
        public long FileSkipped { get; private set; }
        public long FileSkippedSize { get; private set; }
        public long FilePurged { get; private set; }
        public long FilePurgedSize { get; private set; }

        /// <summary>
        /// Counts every row with Status "Error", whether or not it has a size.
        /// </summary>
        public long Errors { get; private set; }
        /// <summary>
        /// These eight counters are copied from the first Job row, and are zero when there is none.
        /// </summary>
        public long FolderSkipped { get; private set; }
        public long FolderPurged { get; private set; }
        public long ShareMigrated { get; private set; }
        public long ShareSkipped { get; private set; }
        public long GroupMigrated { get; private set; }
        public long GroupSkipped { get; private set; }
        public long UserMigrated { get; private set; }
        public long UserSkipped { get; private set; }

        /// <summary>The files by kind; the keys are the Extension values of the log.</summary>
        public Dictionary<string, ExtensionData> Extensions { get; private set; } = new Dictionary<string, ExtensionData>();
        /// <summary>
        /// Source path to target path, with a repeated source keeping the target of its last row.
        /// </summary>
        public Dictionary<string, string> MappedFolders { get; private set; } = new Dictionary<string, string>();
        public Dictionary<string, string> MappedFiles { get; private set; } = new Dictionary<string, string>();

        #endregion Properties

        #region Load

        /// <summary>
        /// Replaces every figure with those of the database oLDS is connected to.
        /// </summary>
        public void Load(LoggingDataService oLDS)
        {
            // All four steps share this connection, which is closed when they end. LoadFiles must
            // come before LoadJob, which reads FileCopiedSize.
            using (SQLiteConnection oConnection = oLDS.OpenConnection())
            {
                LoadFiles(oConnection);
                LoadJob(oConnection);
                MappedFolders = LoadMappings(oConnection, "SELECT Source, Target FROM FolderMappings ORDER BY rowid");
                MappedFiles = LoadMappings(oConnection, "SELECT Source, Target FROM FileMappings ORDER BY rowid");
            }
        }

        /// <summary>
        /// Counts the files of each status and kind, and the error rows.
        /// </summary>
        private void LoadFiles(SQLiteConnection oConnection)
        {
            // The loop below adds to these totals, so they must start at zero.
            FileCopied = FileCopiedSize = FileSkipped = FileSkippedSize = FilePurged = FilePurgedSize = 0;
            FileCopiedSize2 = 0;
            // A new dictionary, not Clear: a dictionary read from an earlier Load keeps its old
            // entries.
            Extensions = new Dictionary<string, ExtensionData>();

            // Rows without a size are left out. IFNULL turns a null kind into "", so null and ""
            // become separate groups that are merged under one key below. Casting to REAL makes
            // the squaring floating point, and TOTAL gives 0.0 rather than null. For example,
            // copied files of 3 and 4 bytes give 9 + 16 = 25.
            using (SQLiteCommand oCommand = new SQLiteCommand(
                "SELECT Status, IFNULL(Extension, ''), COUNT(*), SUM(Size), TOTAL(CAST(Size AS REAL) * Size) FROM JobMessages"
                + " WHERE Size IS NOT NULL GROUP BY Status, Extension ORDER BY Extension", oConnection))
            using (SQLiteDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    string sStatus = oReader.GetString(0);
                    string sExt = oReader.GetString(1);
                    long nCount = Convert.ToInt64(oReader[2]);
                    // SUM is never null here, since every grouped row has a size.
                    long nSize = Convert.ToInt64(oReader[3]);

                    // Rows with any other status are read but make no entry in Extensions.
                    if (sStatus != "Copied" && sStatus != "Skipped" && sStatus != "Purged")
                    {
                        continue;
                    }

                    ExtensionData oData;
                    // A kind gets one entry, created on its first group and reused for its others,
                    // e.g. ".txt" Copied and ".txt" Skipped.
                    if (!Extensions.TryGetValue(sExt, out oData))
                    {
                        oData = new ExtensionData();
                        oData.sExt = sExt;
                        Extensions[sExt] = oData;
                    }

                    if (sStatus == "Copied")
                    {
                        oData.nCopiedCount += nCount;
                        oData.nCopiedSize += nSize;
                        FileCopied += nCount;
                        FileCopiedSize += nSize;
                        // Only copied files add to the sum of squares.
                        FileCopiedSize2 += Convert.ToDouble(oReader[4]);
                    }
                    else if (sStatus == "Skipped")
                    {
                        oData.nSkippedCount += nCount;
                        oData.nSkippedSize += nSize;
                        FileSkipped += nCount;
                        FileSkippedSize += nSize;
                    }
                    else
                    {
                        oData.nPurgedCount += nCount;
                        oData.nPurgedSize += nSize;
                        FilePurged += nCount;
                        FilePurgedSize += nSize;
                    }
                }
            }

            // Counted apart from the grouped query, which drops rows without a size.
            using (SQLiteCommand oCommand = new SQLiteCommand("SELECT COUNT(*) FROM JobMessages WHERE Status = @Status", oConnection))
            {
                oCommand.Parameters.AddWithValue("@Status", "Error");
                Errors = Convert.ToInt64(oCommand.ExecuteScalar());
            }
        }

        /// <summary>
        /// Reads the job's row and settings; the speed needs the copied size, so this runs after
        /// LoadFiles.
        /// </summary>
        private void LoadJob(SQLiteConnection oConnection)
        {
            // Reset so that a log with no Job row does not keep the previous job's figures.
            JobName = TotalProcessingTime = string.Empty;
            JobStartTime = DateTime.MinValue;
            JobSpeed = 0;
            FolderSkipped = FolderPurged = ShareMigrated = ShareSkipped = 0;
            GroupMigrated = GroupSkipped = UserMigrated = UserSkipped = 0;

            using (SQLiteCommand oCommand = new SQLiteCommand(
                "SELECT Name, StartTime, EndTime, FolderSkipped, FolderPurged, ShareMigrated, ShareSkipped,"
                + " GroupMigrated, GroupSkipped, UserMigrated, UserSkipped FROM Job LIMIT 1", oConnection))
            using (SQLiteDataReader oReader = oCommand.ExecuteReader())
            {
                // Only the first Job row is read.
                if (oReader.Read())
                {
                    JobName = oReader.GetString(0);
                    JobStartTime = ParseDate(oReader.GetString(1));
                    TimeSpan oTime = ParseDate(oReader.GetString(2)) - JobStartTime;
                    TotalProcessingTime = oTime.ToString();
                    // For example, 500,000,000 bytes copied in 100 s give 5,000,000 bytes a
                    // second. A zero or negative span gives 0 instead of dividing by it.
                    JobSpeed = oTime.TotalSeconds > 0 ? FileCopiedSize / oTime.TotalSeconds : 0;

                    FolderSkipped = Convert.ToInt64(oReader[3]);
                    FolderPurged = Convert.ToInt64(oReader[4]);
                    ShareMigrated = Convert.ToInt64(oReader[5]);
                    ShareSkipped = Convert.ToInt64(oReader[6]);
                    GroupMigrated = Convert.ToInt64(oReader[7]);
                    GroupSkipped = Convert.ToInt64(oReader[8]);
                    UserMigrated = Convert.ToInt64(oReader[9]);
                    UserSkipped = Convert.ToInt64(oReader[10]);
                }
            }
            // Set outside the row check, so it holds a text even without a Job row.
            JobSpeedText = HelperUtilitySupport.GetReadableBytes(JobSpeed) + "/s";

            // A list keeps the settings in row order and keeps repeated names, which a dictionary
            // would merge.
            List<KeyValuePair<string, string>> aSettings = new List<KeyValuePair<string, string>>();
            using (SQLiteCommand oCommand = new SQLiteCommand("SELECT Name, Value FROM JobSettings ORDER BY rowid", oConnection))
            using (SQLiteDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    aSettings.Add(new KeyValuePair<string, string>(oReader.GetString(0), oReader.GetString(1)));
                }
            }
            Job = aSettings.Count > 0 ? new Job(aSettings) : null;
        }

        private static Dictionary<string, string> LoadMappings(SQLiteConnection oConnection, string sQuery)
        {
            Dictionary<string, string> oMappings = new Dictionary<string, string>();
            using (SQLiteCommand oCommand = new SQLiteCommand(sQuery, oConnection))
            using (SQLiteDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    // The indexer overwrites a repeated source instead of throwing as Add would.
                    oMappings[oReader.GetString(0)] = oReader.GetString(1);
                }
            }
            return oMappings;
        }

        private static DateTime ParseDate(string sDate)
        {
            DateTime d;
            // The parse result is ignored: text that does not match gives DateTime.MinValue.
            DateTime.TryParseExact(sDate, "yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
            return d;
        }

        #endregion Load
    }
}
