/*
 * Fills logs through LogDb with rows that each report selects by Status and Logger, then opens
 * reports through ReportManager. The tests check the rows and columns a report lists, an empty
 * report, the Reports tab link and the summary figures. Each test instance has its own temporary
 * folder. Dispose clears the SQLite connection pools before deleting it, so no pooled connection
 * still holds a log file open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SolneLio.SecureCopy.DataBaseViewer;
using SolneLio.SecureCopy.Reporting;
using SolneLio.SecureCopy.SCYCore;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The predefined reports of the Reports tab, opened as LogsForm.ViewReport opens them.
    /// </summary>
    [Collection("WinForms")]
    public class ReportTests : IDisposable
    {
        private readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "ReportTests-" + Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            Directory.CreateDirectory(m_sFolder);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(m_sFolder, true);
        }

        // Each marker's three rows: logged in the order A, B, C, so that the date, the message
        // (with a tie broken by the date, not by the logged order) and the source each give
        // another order.
        private static readonly string[][] m_aRows =
        {
            new[] { "2024:03:01:10:00:03", "A", "M0" },
            new[] { "2024:03:01:10:00:02", "B", "M1" },
            new[] { "2024:03:01:10:00:01", "C", "M1" },
        };

        /// <summary>
        /// Each key names a report and is also written into that report's Source and Message, so
        /// the rows of one report can be told from another's.
        /// </summary>
        private static readonly Dictionary<string, string[]> m_oMarkers = new Dictionary<string, string[]>
        {
            // key: Status, Logger
            { "errors", new[] { "Error", "Copy" } },
            { "skipped", new[] { "Skipped", "Copy" } },
            { "purged", new[] { "Purged", "Copy" } },
            { "verify", new[] { "Info", "Verify" } },
            { "lgu", new[] { "Info", "LocalGroupsUsers" } },
            { "license", new[] { "Info", "License" } },
            { "licensed_server", new[] { "Info", "LicensedServer" } },
        };

        private string MakeLog(string sFile, bool bWithMarkers)
        {
            string sPath = Path.Combine(m_sFolder, sFile);
            using (LogDb oDb = new LogDb(sPath))
            {
                // Only the name and the times are set; the remaining Job columns are left to the
                // schema.
                oDb.Execute("INSERT INTO Job (Name, StartTime, EndTime) VALUES ('Job1', '2024:03:01:10:00:00', '2024:03:01:10:00:10')");
                // These are two Copied .txt rows of 1024 and 3072 bytes, 4096 in all, and an Info
                // row. None of them has a marker's Status and Logger pair.
                AddMessage(oDb, "2024:03:01:10:00:04", "Copied", "Copy", @"C:\src\a.txt", "Copied", ".txt", 1024);
                AddMessage(oDb, "2024:03:01:10:00:05", "Copied", "Copy", @"C:\src\b.txt", "Copied", ".txt", 3072);
                AddMessage(oDb, "2024:03:01:10:00:06", "Info", "Copy", @"C:\src", "Job started", null, null);
                if (bWithMarkers)
                {
                    foreach (KeyValuePair<string, string[]> oMarker in m_oMarkers)
                    {
                        foreach (string[] asRow in m_aRows)
                        {
                            // For the errors marker, row B becomes date :02, Status Error, Logger
                            // Copy, Source errorsB and Message "M1 errors".
                            AddMessage(oDb, asRow[0], oMarker.Value[0], oMarker.Value[1], oMarker.Key + asRow[1], asRow[2] + " " + oMarker.Key, null, null);
                        }
                    }
                }
            }
            return sPath;
        }

        private static void AddMessage(LogDb oDb, string sDate, string sStatus, string sLogger, string sSource, string sMessage, string sExtension, long? nSize)
        {
            oDb.Insert("JobMessages", sDate, "INFO", sLogger, sStatus, sSource, sMessage, "", sExtension, nSize);
        }

        /// <summary>
        /// Opens a report as LogsForm.ViewReport does, with the folder ending in the separator.
        /// </summary>
        private ReportBase OpenReport(string sKey, string sFile, string sSorting)
        {
            IReport r = ReportManager.Instance.GetReport(sKey);
            r.SetDB(m_sFolder + Path.DirectorySeparatorChar, sFile);
            r.SetSorting(sSorting);
            return (ReportBase)r;
        }

        /// <summary>
        /// The expected orders follow from m_aRows. By date the order is C (:01), B, A. By Message
        /// it is M0 first, then the two M1 rows with C before B by date. By Source it is A, B, C.
        /// An empty sort gives date order.
        /// </summary>
        [Theory]
        [InlineData("errors", "", "CBA")]
        [InlineData("skipped", "Message", "ACB")]
        [InlineData("purged", "Source", "ABC")]
        [InlineData("verify", "Source DESC", "CBA")]
        [InlineData("lgu", "Message", "ACB")]
        [InlineData("license", "Source", "ABC")]
        [InlineData("licensed_server", "Message", "ACB")]
        public void ListingReportListsItsRowsInTheChosenOrder(string sKey, string sSorting, string sOrder)
        {
            MakeLog("job.db", true);

            DataTable oTable = OpenReport(sKey, "job.db", sSorting).CreateTable();

            // Each letter picks its row, and the expected line is Date|Status|Source|Message, as
            // the report's four columns join.
            string[] asExpected = sOrder.Select(c => Array.Find(m_aRows, r => r[1] == c.ToString()))
                .Select(r => string.Join("|", r[0], m_oMarkers[sKey][0], sKey + r[1], r[2] + " " + sKey)).ToArray();
            Assert.Equal(new[] { "Date", "Status", "Source", "Message" }, oTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(asExpected, oTable.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void ReportOnALogWithoutItsRowsOpensEmpty()
        {
            MakeLog("plain.db", false);

            // plain.db has no row with Logger Verify, so the table comes back with no rows.
            Assert.Equal(0, OpenReport("verify", "plain.db", "Source").CreateTable().Rows.Count);
        }

        [Fact]
        public void ReportsTabLinkShowsTheReportInAWindowOfItsOwn()
        {
            string sLog = MakeLog("job.db", true);

            using (Form oMain = Program.Start(new ConfigurationManager(Path.Combine(m_sFolder, "Viewer.settings")), new[] { sLog }))
            {
                oMain.Show();
                ((RadioButton)oMain.Controls.Find("rbSortBySource", true).Single()).Checked = true;
                // Sorting by source was chosen on the main form just above, and the report window
                // below must list its rows in that order.
                LinkLabel oLink = oMain.Controls.Find("btnErrorsReport", true).Single().Controls.OfType<LinkLabel>().Single();
                // OnLinkClicked is protected. Invoking it raises LinkClicked as a mouse click
                // would, without needing input on the display.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links[0]) });

                Form oReport = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Errors Report");
                try
                {
                    // A window shown with ShowDialog would be Modal and would have blocked the
                    // invoke above until it was closed.
                    Assert.False(oReport.Modal);
                    DataGridView dgv = oReport.Controls.OfType<DataGridView>().Single();
                    Assert.True(dgv.ReadOnly);
                    Assert.Equal(new[] { "errorsA", "errorsB", "errorsC" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Source"].Value));
                }
                finally
                {
                    // The window is closed in finally so that a failed assertion does not leave it
                    // among Application.OpenForms for the next WinForms test.
                    oReport.Close();
                }
            }
        }

        [Fact]
        public void SummaryReportGivesTheJobStatistics()
        {
            MakeLog("job.db", true);

            // Rows are keyed by Name, keeping the first Value, so a repeated name does not make
            // ToDictionary throw.
            Dictionary<string, string> oFigures = OpenReport("summary", "job.db", "").CreateTable().Rows.Cast<DataRow>()
                .GroupBy(r => (string)r["Name"]).ToDictionary(g => g.Key, g => (string)g.First()["Value"]);

            Assert.Equal("00:00:10", oFigures["Total processing time"]);
            Assert.Equal("3", oFigures["Number of errors"]);
            Assert.Equal("2", oFigures["Number of files copied"]);
            // The two Copied rows weigh 4096 bytes, which is shown as 4 KB.
            Assert.Equal("4 KB", oFigures["Total size of files copied"]);
            Assert.Equal("2.2 KB", oFigures["Average file size copied"]);
            Assert.Equal("0", oFigures["Number of files skipped"]);
            // Per-extension lines are named with four leading spaces before the extension and its
            // count.
            Assert.Equal("4 KB copied", oFigures["    .txt (2)"]);
        }
    }
}
