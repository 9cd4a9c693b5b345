/*
 * Turns one job's log data into a two-column Name/Value table. CreateTable loads the figures once,
 * writes a fixed run of totals, then adds up to three optional sections, and AddRow indents each
 * section's entries. Sizes go through GetReadableBytes, so they read like "1.2 MB" rather than raw
 * byte counts.
 */
using System;
using System.Collections.Generic;
using System.Data;

using SolneLio.SecureCopy.SCYCore;

namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// The job's statistics, figured as the Summary tab figures them; the sorting does not apply.
    /// </summary>
    public class SummaryReport : ReportBase
    {
        public SummaryReport(string sTitle)
            : base(sTitle)
        {
        }

        public override DataTable CreateTable()
        {
            // Each call loads afresh from the base class's m_oLDS, and every row below comes from
            // this one load.
            ReportingData oData = new ReportingData();
            oData.Load(m_oLDS);

            DataTable oTable = new DataTable();
            oTable.Columns.Add("Name");
            oTable.Columns.Add("Value");

            // These 18 rows are written on every call and in this order, rows with zero counts
            // included.
            AddRow(oTable, "Total processing time", oData.TotalProcessingTime, 0);
            AddRow(oTable, "Job speed", oData.JobSpeedText, 0);
            AddRow(oTable, "Number of errors", oData.Errors.ToString(), 0);
            AddRow(oTable, "Number of files copied", oData.FileCopied.ToString(), 0);
            AddRow(oTable, "Total size of files copied", HelperUtilitySupport.GetReadableBytes(oData.FileCopiedSize), 0);
            // With no file copied the division is skipped and the row shows "0 bytes". Otherwise
            // the value is the square root of FileCopiedSize2 over the count: 400 and 4 files give
            // sqrt(100) = 10, shown as "10 bytes".
            AddRow(oTable, "Average file size copied", HelperUtilitySupport.GetReadableBytes(oData.FileCopied == 0 ? 0 : Math.Sqrt(oData.FileCopiedSize2 / oData.FileCopied)), 0);
            AddRow(oTable, "Number of files skipped", oData.FileSkipped.ToString(), 0);
            AddRow(oTable, "Total size of files skipped", HelperUtilitySupport.GetReadableBytes(oData.FileSkippedSize), 0);
            AddRow(oTable, "Number of files purged", oData.FilePurged.ToString(), 0);
            AddRow(oTable, "Total size of files purged", HelperUtilitySupport.GetReadableBytes(oData.FilePurgedSize), 0);
            AddRow(oTable, "Number of folders skipped", oData.FolderSkipped.ToString(), 0);
            AddRow(oTable, "Number of folders purged", oData.FolderPurged.ToString(), 0);
            AddRow(oTable, "Number of shares migrated", oData.ShareMigrated.ToString(), 0);
            AddRow(oTable, "Number of shares skipped", oData.ShareSkipped.ToString(), 0);
            AddRow(oTable, "Number of groups migrated", oData.GroupMigrated.ToString(), 0);
            AddRow(oTable, "Number of groups skipped", oData.GroupSkipped.ToString(), 0);
            AddRow(oTable, "Number of users migrated", oData.UserMigrated.ToString(), 0);
            AddRow(oTable, "Number of users skipped", oData.UserSkipped.ToString(), 0);

            // Each section, a heading plus one level-1 row per entry, appears only when its
            // collection has entries.
            if (oData.Extensions.Count > 0)
            {
                AddRow(oTable, "Summary of file types:", "", 0);
                foreach (KeyValuePair<string, ExtensionData> entry in oData.Extensions)
                {
                    // For example, key K with 3 files totalling 1258291 bytes gives the name "K
                    // (3)" and the value "1.2 MB copied".
                    AddRow(oTable, entry.Key + " (" + entry.Value.nCopiedCount + ")", HelperUtilitySupport.GetReadableBytes(entry.Value.nCopiedSize) + " copied", 1);
                }
            }

            if (oData.MappedFolders.Count > 0)
            {
                AddRow(oTable, "Folder mapped:", "", 0);
                foreach (KeyValuePair<string, string> entry in oData.MappedFolders)
                {
                    AddRow(oTable, entry.Key, entry.Value, 1);
                }
            }

            if (oData.MappedFiles.Count > 0)
            {
                AddRow(oTable, "Files mapped:", "", 0);
                foreach (KeyValuePair<string, string> entry in oData.MappedFiles)
                {
                    AddRow(oTable, entry.Key, entry.Value, 1);
                }
            }

            return oTable;
        }

        /// <summary>
        /// Indents the name by four spaces a level, as the Summary tab does.
        /// </summary>
        private static void AddRow(DataTable oTable, string sName, string sValue, int nTab)
        {
            // Only the name is padded, four spaces a level. A negative nTab makes the string
            // constructor throw.
            oTable.Rows.Add(new string(' ', nTab * 4) + sName, sValue);
        }
    }
}
