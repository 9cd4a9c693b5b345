/*
 * Builds small SQLite logs with LogDb and connects a LoggingDataService to them. The tests check
 * that paging, filters and sort strings agree with the counts, and that bad file names are
 * refused. They also check that ReportingData.Load keeps sizes in 64-bit figures and replaces them
 * on each load. xUnit makes a new instance for every test, so each test gets its own temporary
 * folder, which Dispose removes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;

using SolneLio.SecureCopy.DAL;
using SolneLio.SecureCopy.Reporting;
using Xunit;

namespace SolneLio.Tests
{
    /// <summary>
    /// The rules the viewer's jobs rest on: the data service's paging, filters, sort and path,
    /// and the statistics' figures.
    /// </summary>
    public class LogDataTests : IDisposable
    {
        private readonly string m_sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "logdata-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(m_sFolder, true);
        }

        private LoggingDataService Connect(string sFileName)
        {
            LoggingDataService oLDS = new LoggingDataService();
            // The service takes the folder and the bare file name separately, so only the name
            // part of the full path is passed.
            Assert.True(oLDS.ConnectToDatabase(m_sFolder, Path.GetFileName(sFileName)));
            return oLDS;
        }

        private static string[] Messages(DataSet oData)
        {
            return oData.Tables["Table"].Rows.Cast<DataRow>().Select(r => (string)r["Message"]).ToArray();
        }

        /// <summary>Twelve rows whose levels, statuses and kinds repeat, so sorts have ties.</summary>
        private string Repeating()
        {
            string sFileName = Path.Combine(m_sFolder, "repeat.db");
            using (LogDb oDb = new LogDb(sFileName))
            {
                for (int i = 0; i < 12; i++)
                {
                    // Times count down from 10:00:59, so date order is the reverse of logged
                    // order. i = 0 gives ERROR, Copied, .doc and size 0, and i = 1 gives INFO,
                    // Skipped, .txt and size 1.
                    oDb.Message("10:00:" + (59 - i), i % 3 == 0 ? "ERROR" : "INFO", i % 2 == 0 ? "Copied" : "Skipped", "/src/" + i, "m" + i, i % 4 == 0 ? ".doc" : ".txt", i);
                }
            }
            return sFileName;
        }

        [Fact]
        public void PagesHoldExactlyTheCountedRowsForEveryFilterAndSort()
        {
            LoggingDataService oLDS = Connect(Repeating());
            foreach (string[] f in new[] { new string[] { null, null, null }, new[] { "INFO", null, null }, new[] { null, "Copied", ".txt" }, new[] { "ERROR", "Skipped", ".doc" } })
            {
                foreach (string sSort in new[] { null, "+Level", "-Status", "-Date" })
                {
                    string[] asAll = Messages(oLDS.LoadJobMessages(f[0], f[1], f[2], null, -1, -1, sSort));
                    // Five pages of three at offsets 0, 3, 6, 9 and 12 cover 15 slots for at most
                    // 12 rows. Joined, they must equal the unpaged list, so tied rows must fall in
                    // the same order on every page.
                    string[] asPaged = Enumerable.Range(0, 5).SelectMany(n => Messages(oLDS.LoadJobMessages(f[0], f[1], f[2], null, 3, 3 * n, sSort))).ToArray();
                    Assert.Equal(oLDS.CountJobMessages(f[0], f[1], f[2]), asAll.Length);
                    Assert.Equal(asAll, asPaged);
                }
            }
            // INFO needs an i that is not a multiple of 3, Copied needs an even i, and .doc needs
            // a multiple of 4. Of 0, 4 and 8, i = 0 is ERROR, which leaves m4 and m8.
            Assert.Equal(new[] { "m4", "m8" }, Messages(oLDS.LoadJobMessages("INFO", "Copied", ".doc", null, -1, -1, null)));
        }

        [Fact]
        public void SortsTakeOnlyTheViewersFieldsAndBreakTiesInLoggedOrder()
        {
            LoggingDataService oLDS = Connect(Repeating());
            string[] asLogged = Enumerable.Range(0, 12).Select(i => "m" + i).ToArray();
            // A field the viewer does not sort on, a name without + or -, an unknown sign and
            // trailing SQL all fall back to logged order.
            foreach (string sSort in new[] { "+Exception", "Date", "*Date", "+Date; DROP TABLE Job" })
            {
                Assert.Equal(asLogged, Messages(oLDS.LoadJobMessages(null, null, null, null, -1, -1, sSort)));
            }
            // +Date is ascending, and the times fall as i rises, so the logged order comes back
            // reversed.
            Assert.Equal(Enumerable.Reverse(asLogged), Messages(oLDS.LoadJobMessages(null, null, null, null, -1, -1, "+Date")));
            // ERROR sorts before INFO, and the ERROR rows i = 0, 3, 6, 9 keep their logged order
            // in the first page of four.
            Assert.Equal(new[] { "m0", "m3", "m6", "m9" }, Messages(oLDS.LoadJobMessages(null, null, null, null, 4, 0, "+Level")));
        }

        [Fact]
        public void ConnectFindsTheFileAndRefusesWithoutThrowing()
        {
            string sFileName = LogDb.Sample(m_sFolder);
            LoggingDataService oLDS = new LoggingDataService();
            Assert.True(oLDS.ConnectToDatabase(m_sFolder, "job.db"));
            Assert.Equal(7, oLDS.CountJobMessages(null, null, null));
            // An empty name, a missing file and a name holding a NUL character each return false
            // instead of throwing.
            Assert.False(oLDS.ConnectToDatabase(m_sFolder, ""));
            Assert.False(oLDS.ConnectToDatabase(m_sFolder, "missing.db"));
            Assert.False(oLDS.ConnectToDatabase(m_sFolder, "a\0b.db"));
        }

        [Fact]
        public void StatisticsKeepLargeSizesAndReplaceTheFiguresOnEachLoad()
        {
            // 5 GiB is beyond the int range, so a sum or square kept in 32 bits would overflow.
            const long GB5 = 5L << 30;
            string sBig = Path.Combine(m_sFolder, "big.db");
            using (LogDb oDb = new LogDb(sBig))
            {
                oDb.Message("10:00:00", "INFO", "Copied", "/src/a.iso", "a", ".iso", GB5)
                   .Message("10:00:01", "INFO", "Copied", "/src/b.iso", "b", ".iso", GB5)
                   .Message("10:00:02", "INFO", "Copied", "/src/README", "r", "", 10);
            }
            ReportingData oData = new ReportingData();
            oData.Load(Connect(sBig));

            Assert.Equal(2 * GB5, oData.Extensions[".iso"].nCopiedSize);
            Assert.Equal(10L, oData.Extensions[""].nCopiedSize);
            // FileCopiedSize2 is the sum of squared sizes: two squares of GB5, plus 10 squared,
            // which is 100.
            Assert.Equal(2.0 * GB5 * GB5 + 100, oData.FileCopiedSize2);
            Assert.Null(oData.Job);

            // Loading another log into the same object must drop the .iso and empty-extension
            // entries. The sample's three Copied rows weigh 30 + 10 + 20 MB.
            oData.Load(Connect(LogDb.Sample(m_sFolder)));
            Assert.Equal(new[] { ".doc", ".txt" }, oData.Extensions.Keys.OrderBy(k => k));
            Assert.Equal(3, oData.FileCopied);
            Assert.Equal(60 * LogDb.MB, oData.FileCopiedSize);
        }
    }
}
