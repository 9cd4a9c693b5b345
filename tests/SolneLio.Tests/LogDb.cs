/*
 * Each instance opens an SQLite file at the given path, runs the schema script on it, and then
 * adds rows through chained calls that bind every value as a parameter. Message fills a
 * JobMessages row from a few arguments. Sample builds the job.db that the viewer and data tests
 * share. Disposing closes the connection.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace SolneLio.Tests
{
    /// <summary>
    /// Makes a log database from the schema the viewer ships (LogDatabase.sql) and fills it
    /// with parameterised inserts.
    /// </summary>
    internal sealed class LogDb : IDisposable
    {
        /// <summary>
        /// One mebibyte, 2^20 bytes; the sizes in the tests are multiples of it.
        /// </summary>
        public const long MB = 1048576;
        public readonly string FileName;
        private readonly SQLiteConnection m_oConnection;

        public LogDb(string sFileName)
        {
            FileName = sFileName;
            m_oConnection = new SQLiteConnection("Data Source=" + sFileName);
            m_oConnection.Open();
            // The script is read from the test assembly's base folder, so LogDatabase.sql must be
            // copied to the build output.
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogDatabase.sql")));
        }

        /// <summary>Inserts one row of every column of sTable, in the schema's order.</summary>
        public LogDb Insert(string sTable, params object[] aValues)
        {
            // No column list is given, so the values must match the table's columns in number and
            // order. For example, Insert("Job", x, y) becomes INSERT INTO Job VALUES (@p0, @p1).
            return Execute("INSERT INTO " + sTable + " VALUES (" + string.Join(", ", aValues.Select((v, i) => "@p" + i)) + ")", aValues);
        }

        /// <summary>A message row: Date, Level, Logger, Status, Source, Message, Exception, Extension, Size.</summary>
        public LogDb Message(string sTime, string sLevel, string sStatus, string sSource, string sMessage, string sExt = null, long? nSize = null)
        {
            // sTime is joined to a fixed day prefix in the colon-separated date form. Logger is
            // always SecureCopy and Exception is always empty.
            return Insert("JobMessages", "2024:01:02:" + sTime, sLevel, "SecureCopy", sStatus, sSource, sMessage, "", sExt, nSize);
        }

        public LogDb Execute(string sSql, params object[] aValues)
        {
            using (SQLiteCommand oCommand = new SQLiteCommand(sSql, m_oConnection))
            {
                for (int i = 0; i < aValues.Length; i++)
                {
                    // The names @p0, @p1 and so on match the placeholders that Insert writes.
                    oCommand.Parameters.AddWithValue("@p" + i, aValues[i]);
                }
                oCommand.ExecuteNonQuery();
            }
            return this;
        }

        public void Dispose()
        {
            m_oConnection.Dispose();
        }

        /// <summary>
        /// The job the viewer tests open: 60 MB copied in 10 s, in rows out of date order.
        /// </summary>
        public static string Sample(string sFolder)
        {
            string sFileName = Path.Combine(sFolder, "job.db");
            using (LogDb oDb = new LogDb(sFileName))
            {
                // The Copied rows are b, a and c, with 30, 10 and 20 MB. The error row has no
                // extension or size, and the purged row lies under /dst.
                oDb.Message("10:00:00", "INFO", "Info", "/src", "job started")
                   .Message("10:00:05", "INFO", "Copied", "/src/b.txt", "copied b", ".txt", 30 * MB)
                   .Message("10:00:01", "INFO", "Copied", "/src/a.txt", "copied a", ".txt", 10 * MB)
                   .Message("10:00:03", "INFO", "Copied", "/src/c.doc", "copied c", ".doc", 20 * MB)
                   .Message("10:00:02", "ERROR", "Error", "/src/d.doc", "access denied")
                   .Message("10:00:04", "INFO", "Skipped", "/src/e.doc", "skipped e", ".doc", 4 * MB)
                   .Message("10:00:06", "WARN", "Purged", "/dst/f.txt", "purged f", ".txt", 2 * MB)
                   .Insert("Job", "Nightly", "2024:01:02:10:00:00", "2024:01:02:10:00:10", 1, 0, 2, 0, 3, 0, 4, 0)
                   .Insert("JobSettings", "SourcePaths", "/src")
                   .Insert("JobSettings", "TargetPaths", "/dst")
                   .Insert("JobSettings", "Sync", "true")
                   .Insert("JobSettings", "ThreadCount", "4")
                   .Insert("FolderMappings", "/src/a", "/dst/b");
            }
            return sFileName;
        }
    }
}
