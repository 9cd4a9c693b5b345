/*
 * Starts the viewer through Program.Start, using a settings file and a sample log written to a
 * per-instance temporary folder. The tests work its controls by name and read back the dashboard,
 * summary, logs viewer, export, command-line options, repository setting, purge warning and
 * tooltips. Every form that Start opens is disposed in Dispose before the folder is deleted. A
 * modal dialog blocks the call that opens it, so a test sets up Drive first, and its timer acts
 * from inside the dialog's message loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SolneLio.SecureCopy.DataBaseViewer;
using SolneLio.SecureCopy.SCYCore;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The viewer's jobs, each from the program's start (Program.Start) on a log database made
    /// from the shipped schema. The windows need a display: run under xvfb-run.
    /// </summary>
    [Collection("WinForms")]
    public class ViewerTests : IDisposable
    {
        private readonly string m_sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly List<Form> m_aForms = new List<Form>();

        public void Dispose()
        {
            m_aForms.ForEach(f => f.Dispose());
            Directory.Delete(m_sFolder, true);
        }

        private ConfigurationManager Settings(params string[] asLines)
        {
            string sFileName = Path.Combine(m_sFolder, "Viewer.settings");
            File.WriteAllLines(sFileName, asLines);
            return new ConfigurationManager(sFileName);
        }

        private Form Start(ConfigurationManager oConfig, params string[] args)
        {
            Form oForm = Program.Start(oConfig, args);
            m_aForms.Add(oForm);
            oForm.Show();
            // One DoEvents lets the messages queued by Show, such as Load, run before the test
            // reads controls.
            Application.DoEvents();
            return oForm;
        }

        private static T Get<T>(Control oControl, string sName) where T : Control
        {
            // Find searches all descendants, and Single fails the test if the name is missing or
            // repeated.
            return (T)oControl.Controls.Find(sName, true).Single();
        }

        private static ToolStripItem Tool(Form oForm, string sName)
        {
            return Get<ToolStrip>(oForm, "tsLogging").Items[sName];
        }

        private static void Choose(Form oForm, string sButton, string sItem)
        {
            ((ToolStripSplitButton)Tool(oForm, sButton)).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == sItem).PerformClick();
        }

        private static void ClickColumn(ListView oList, int nColumn)
        {
            // OnColumnClick is protected. Invoking it raises ColumnClick as a header click would.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oList, new object[] { new ColumnClickEventArgs(nColumn) });
        }

        /// <summary>The Message column of the log list, read through its virtual items.</summary>
        private static string[] Messages(Form oForm)
        {
            ListView oList = Get<ListView>(oForm, "lvLogging");
            // The list is virtual, so items are fetched by index up to VirtualListSize; sub-item 5
            // is the Message column.
            return Enumerable.Range(0, oList.VirtualListSize).Select(i => oList.Items[i].SubItems[5].Text).ToArray();
        }

        private static string[] Rows(ListView oList, int nColumn)
        {
            return oList.Items.Cast<ListViewItem>().Select(i => i.SubItems[nColumn].Text).ToArray();
        }

        /// <summary>
        /// Runs the steps, one a timer tick, while the code under test waits in a modal dialog;
        /// a step returns false to be run again. A step that opens another modal dialog must
        /// do so through BeginInvoke, since the timer waits for its step. After 10 s the
        /// dialogs are closed.
        /// </summary>
        private static void Drive(params Func<bool>[] aSteps)
        {
            // nStep is the step being tried and advances only when that step returns true. nTicks
            // counts ticks, and 100 ticks of 100 ms make the 10 s limit.
            int nStep = 0, nTicks = 0;
            Timer oTimer = new Timer();
            oTimer.Interval = 100;
            // A WinForms Timer ticks on the UI thread, so its ticks run inside whatever modal loop
            // is showing at the time.
            oTimer.Tick += delegate
            {
                if (nStep < aSteps.Length && aSteps[nStep]())
                {
                    nStep++;
                }
                if (nStep == aSteps.Length)
                {
                    oTimer.Dispose();
                }
                else if (++nTicks > 100)
                {
                    oTimer.Dispose();
                    // The modal forms are copied to a list first, since disposing them changes
                    // Application.OpenForms. Disposing them ends their modal loops, so the blocked
                    // call returns.
                    Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Dispose());
                }
            };
            oTimer.Start();
        }

        private static T Dialog<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        [Fact]
        public void OpeningALogFillsTheDashboard()
        {
            Form oForm = Start(Settings(), LogDb.Sample(m_sFolder));

            ListView oGeneral = Get<ListView>(oForm, "lvStatGeneral");
            // The name comes from the sample's Job row, and /src comes from its SourcePaths
            // setting.
            Assert.Contains("Nightly", Rows(oGeneral, 2));
            Assert.Contains("/src", Rows(oGeneral, 2));

            ListView oTypes = Get<ListView>(oForm, "lvStatTypes");
            Assert.Equal(new[] { "<All>", ".txt", ".doc" }, Rows(oTypes, 0));
            // These are copied sizes. .txt is b and a, 30 + 10 MB; .doc is c, 20 MB; and <All> is
            // their 60 MB total. The skipped and purged rows do not count.
            Assert.Equal(new[] { "60 MB", "40 MB", "20 MB" }, Rows(oTypes, 2));
            // A first click on the size column sorts ascending, and a second click goes back to
            // descending.
            ClickColumn(oTypes, 2);
            Assert.Equal(new[] { ".doc", ".txt", "<All>" }, Rows(oTypes, 0));
            ClickColumn(oTypes, 2);
            Assert.Equal(new[] { "<All>", ".txt", ".doc" }, Rows(oTypes, 0));

            // 60 MB copied over the job's 10 s is 6 per second.
            Assert.Equal(6.0, Get<OdometerControl>(oForm, "odometerCtl").Value, 6);

            CircleDiagramControl oPie = Get<CircleDiagramControl>(oForm, "circleDiagram");
            // The three shares are skipped, copied and purged. With no type chosen, 1, 3 and 1 of
            // the 5 files give 20, 60 and 20.
            Assert.Equal(new double[] { 20, 60, 20 }, oPie.Percents);
            oTypes.SelectedItems.Clear();
            oTypes.Items.Cast<ListViewItem>().Single(i => i.Text == ".doc").Selected = true;
            // .doc alone has one skipped file and one copied file. By size, those weigh 4 MB and
            // 20 MB of 24.
            Assert.Equal(new double[] { 50, 50, 0 }, oPie.Percents);
            Get<RadioButton>(oForm, "rbFilesBySize").Checked = true;
            Assert.Equal(new double[] { 100.0 * 4 / 24, 100.0 * 20 / 24, 0 }, oPie.Percents);
        }

        [Fact]
        public void TheSummaryTabShowsTheJobStatisticsAndSettings()
        {
            Form oForm = Start(Settings(), LogDb.Sample(m_sFolder));
            Dictionary<string, string> oRows = new Dictionary<string, string>();
            // The list is read through the plain ListView inside ulvReports, and names are trimmed
            // of their indentation.
            foreach (ListViewItem oItem in Get<Infragistics.Win.UltraWinListView.UltraListView>(oForm, "ulvReports").Controls.OfType<ListView>().Single().Items)
            {
                oRows[oItem.Text.Trim()] = oItem.SubItems[1].Text;
            }

            Assert.Equal("00:00:10", oRows["Total processing time"]);
            // The job speed is 60 MB over 10 s.
            Assert.Equal("6 MB/s", oRows["Job speed"]);
            Assert.Equal("1", oRows["Number of errors"]);
            Assert.Equal("60 MB", oRows["Total size of files copied"]);
            Assert.Equal("1", oRows["Number of files skipped"]);
            Assert.Equal("3", oRows["Number of groups migrated"]);
            // .txt had two copied files, b and a, totalling 40 MB. /src/a maps to /dst/b through
            // FolderMappings.
            Assert.Equal("40 MB copied", oRows[".txt (2)"]);
            Assert.Equal("/dst/b", oRows["/src/a"]);
            Assert.Equal("Nightly", oRows["Job Name"]);
            Assert.Equal("/dst", oRows["Target Paths:"]);
            Assert.Equal("TRUE", oRows["Synchronize target with source (purge orphaned files/folders)"]);
            Assert.Equal("4", oRows["Thread count"]);
        }

        [Fact]
        public void TheLogsViewerPagesFiltersSortsAndResets()
        {
            Form oForm = Start(Settings(), LogDb.Sample(m_sFolder));
            Get<TabControl>(oForm, "tabControl1").SelectedTab = Get<TabPage>(oForm, "tabLogs");
            string[] asAll = { "job started", "copied b", "copied a", "copied c", "access denied", "skipped e", "purged f" };
            // The list opens in logged order, not date order.
            Assert.Equal(asAll, Messages(oForm));
            Assert.Equal("Total items: 7", Get<Label>(oForm, "lblTotalItems").Text);

            Choose(oForm, "tssbLevels", "Error");
            Assert.Equal(new[] { "access denied" }, Messages(oForm));
            // Levels are reset to All before the status and type filters are set, and those two
            // then combine: only c is a copied .doc.
            Choose(oForm, "tssbLevels", "All");
            Choose(oForm, "tssbStatus", "Copied");
            Choose(oForm, "tssbTypes", ".doc");
            Assert.Equal(new[] { "copied c" }, Messages(oForm));
            // Reset All clears every filter; Reset Columns, further below, restores the unsorted
            // logged order.
            Choose(oForm, "tssbReset", "All");
            Assert.Equal(asAll, Messages(oForm));

            ListView oList = Get<ListView>(oForm, "lvLogging");
            string[] asByDate = { "job started", "copied a", "access denied", "copied c", "skipped e", "copied b", "purged f" };
            ClickColumn(oList, 0);
            Assert.Equal(asByDate, Messages(oForm));
            ClickColumn(oList, 0);
            Assert.Equal(Enumerable.Reverse(asByDate), Messages(oForm));
            Choose(oForm, "tssbReset", "Columns");
            Assert.Equal(asAll, Messages(oForm));

            // Clear empties the list, and Refresh reads the seven rows back from the log.
            Tool(oForm, "tsbClear").PerformClick();
            Assert.Equal(0, oList.VirtualListSize);
            Tool(oForm, "tsbRefresh").PerformClick();
            Assert.Equal(7, oList.VirtualListSize);

            Label oInfo = Get<Label>(oForm, "lblInformation");
            Assert.False(oInfo.Visible);
            Choose(oForm, "tssbLevels", "Fatal");
            Assert.Equal(0, oList.VirtualListSize);
            Assert.True(oInfo.Visible);
            // A lower child index is further to the front, so the message is drawn over the empty
            // list.
            Assert.True(oInfo.Parent.Controls.GetChildIndex(oInfo) < oInfo.Parent.Controls.GetChildIndex(oList));
            Assert.Equal("There is no information for the level: Fatal with a status: All.", oInfo.Text);
        }

        [Fact]
        public void ExportWritesTheListedRowsAsCsvOrXmlAndRefusesAnEmptyName()
        {
            string sLog = LogDb.Sample(m_sFolder);
            // The message of c gets a quote and a comma, so the CSV must quote that field and
            // double the quotes.
            using (var oDb = new System.Data.SQLite.SQLiteConnection("Data Source=" + sLog))
            using (var oUpdate = new System.Data.SQLite.SQLiteCommand("UPDATE JobMessages SET Message = @p0 WHERE Source = '/src/c.doc'", oDb))
            {
                oDb.Open();
                oUpdate.Parameters.AddWithValue("@p0", "copied \"c\", twice");
                oUpdate.ExecuteNonQuery();
            }
            Form oForm = Start(Settings(), sLog);
            Choose(oForm, "tssbStatus", "Copied");
            string sCsv = Path.Combine(m_sFolder, "copied.csv");
            ExportLogFile oDialog = null;
            bool bRefused = false;

            // Step one empties the name and sets OK through BeginInvoke, because the refusal opens
            // a modal Error box that would otherwise hold up this tick. Step two closes that box.
            // Step three checks that the export dialog is still the one shown, then gives a name
            // and accepts.
            Drive(
                () => { oDialog = Dialog<ExportLogFile>(); if (oDialog == null) return false; Get<TextBox>(oDialog, "tbFileName").Text = ""; oDialog.BeginInvoke(new Action(() => oDialog.DialogResult = DialogResult.OK)); return true; },
                () => { Form m = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error"); if (m == null) return false; m.Close(); return true; },
                () => { bRefused = Dialog<ExportLogFile>() == oDialog && oDialog.Visible; Get<TextBox>(oDialog, "tbFileName").Text = sCsv; oDialog.DialogResult = DialogResult.OK; return true; });
            // The click blocks in the dialog until the steps finish, so everything after it sees
            // the written file.
            Tool(oForm, "tsbExport").PerformClick();

            Assert.True(bRefused);
            string[] asLines = File.ReadAllLines(sCsv);
            // Each line is cut at its source, which leaves the source, the message and an empty
            // exception; the quoted field follows the usual CSV doubling.
            Assert.Equal(new[] { "/src/b.txt,copied b,", "/src/a.txt,copied a,", "/src/c.doc,\"copied \"\"c\"\", twice\"," }, asLines.Select(s => s.Substring(s.IndexOf("/src"))));
            Assert.All(asLines, s => Assert.Contains(",INFO,SecureCopy,Copied,", s));

            // Only the XML box is ticked. The file is then read back from next to the log with an
            // .xml extension, with seven columns per row.
            Drive(() => { oDialog = Dialog<ExportLogFile>(); if (oDialog == null) return false; Get<CheckBox>(oDialog, "cbXMLFormat").Checked = true; oDialog.DialogResult = DialogResult.OK; return true; });
            Tool(oForm, "tsbExport").PerformClick();

            System.Data.DataSet oXml = new System.Data.DataSet();
            oXml.ReadXml(Path.ChangeExtension(sLog, "xml"));
            System.Data.DataTable oRows = oXml.Tables["JobMessages"];
            Assert.Equal(new[] { "copied b", "copied a", "copied \"c\", twice" }, oRows.Rows.Cast<System.Data.DataRow>().Select(r => r["Message"]));
            Assert.Equal(7, oRows.Columns.Count);
        }

        [Fact]
        public void TheCommandLineExportsAndDeletesALog()
        {
            string sLog = LogDb.Sample(m_sFolder);
            // Drive comes first because --export shows the export dialog while Start is still
            // running. Accepting it writes one line per row of the log, 7 in all.
            Drive(() => { ExportLogFile d = Dialog<ExportLogFile>(); if (d == null) return false; d.DialogResult = DialogResult.OK; return true; });
            Start(Settings(), "--export", sLog);
            Assert.Equal(7, File.ReadAllLines(Path.ChangeExtension(sLog, "csv")).Length);

            Start(Settings(), "--delete", sLog);
            Assert.False(File.Exists(sLog));
        }

        [Fact]
        public void ChoosingAnotherRepositoryIsSaved()
        {
            string sOld = Directory.CreateDirectory(Path.Combine(m_sFolder, "old")).FullName;
            string sNew = Directory.CreateDirectory(Path.Combine(m_sFolder, "new")).FullName;
            // Driven from the start, so that an error box there is closed after 10 s.
            Drive(() =>
            {
                Form oDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Browse For Folder");
                if (oDialog == null) return false;
                oDialog.Controls.OfType<TreeView>().Single().SelectedNode = FindFolder(oDialog.Controls.OfType<TreeView>().Single().Nodes, sNew);
                oDialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                return true;
            });
            // The settings start with a comment line, which must survive the save.
            Form oForm = Start(Settings("# logs", "LoggingRepository=" + sOld), LogDb.Sample(sOld));
            TextBox oFolder = Get<TextBox>(oForm, "tbUserSelectedDatabase");
            Assert.Equal(sOld + Path.DirectorySeparatorChar, oFolder.Text);
            Get<Button>(oForm, "btnFindDatabase").PerformClick();

            Assert.Equal(sNew, oFolder.Text);
            // On a Unix file system a backslash is part of a name, so a folder named with a
            // trailing one would show up here.
            Assert.DoesNotContain(Directory.GetDirectories(m_sFolder), s => s.EndsWith(@"\"));
            // A new ConfigurationManager rereads the file, so this shows the new folder was saved
            // and not just kept in memory.
            Assert.Equal(sNew, new ConfigurationManager(Path.Combine(m_sFolder, "Viewer.settings")).LoggingRepository);
            Assert.Equal("# logs", File.ReadAllLines(Path.Combine(m_sFolder, "Viewer.settings"))[0]);
        }

        /// <summary>
        /// Walks the folder dialog's tree (Mono's: each folder node's Tag is its path) down to
        /// sFolder.
        /// </summary>
        private static TreeNode FindFolder(TreeNodeCollection aNodes, string sFolder)
        {
            foreach (TreeNode oNode in aNodes)
            {
                string sTag = oNode.Tag as string ?? "";
                if (sTag == sFolder)
                {
                    return oNode;
                }
                // Only the dialog's roots and the folders above sFolder are expanded. Adding /
                // before the prefix test keeps /tmp/a from counting as a parent of /tmp/ab.
                if (sTag == "Desktop://" || sTag == "MyComputer://" || sTag == "/" || (sTag.StartsWith("/") && sFolder.StartsWith(sTag + "/")))
                {
                    oNode.Expand();
                    TreeNode oFound = FindFolder(oNode.Nodes, sFolder);
                    if (oFound != null)
                    {
                        return oFound;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// As these cases show, the flag is read without regard to case, 0 days means every log,
        /// and a days value that is not a number gives 10.
        /// </summary>
        [Theory]
        [InlineData("false", "5", "")]
        [InlineData("TRUE", "0", "Automatic log file purging is enabled. All previous logs will be deleted.")]
        [InlineData("true", "x", "Automatic log file purging is enabled. Logs older than 10 day(s) will be deleted.")]
        public void ThePurgeWarningFollowsTheSettings(string sPurge, string sDays, string sWarning)
        {
            Form oForm = Start(Settings("PurgeLogs=" + sPurge, "PurgeLogsDays=" + sDays));
            Assert.Equal(sWarning, Get<Label>(oForm, "lblPurgeWarn").Text);
        }

        [Fact]
        public void TooltipsFollowTheSetting()
        {
            ConfigurationManager oConfig = Settings("ShowJobOptionsToolTips=false");
            LogsForm oLogs = Start(oConfig).Controls.OfType<LogsForm>().Single();
            // The ToolTip is a private field of FormBase, read through reflection.
            System.Windows.Forms.ToolTip oTip = (System.Windows.Forms.ToolTip)typeof(FormBase).GetField("m_oToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oLogs);
            Assert.False(oTip.Active);
            // Setting the property turns the tooltip on at once and writes the value to the
            // settings file.
            oConfig.ShowJobOptionsToolTips = "true";
            Assert.True(oTip.Active);
            Assert.Equal("true", new ConfigurationManager(Path.Combine(m_sFolder, "Viewer.settings")).ShowJobOptionsToolTips);
        }
    }
}
