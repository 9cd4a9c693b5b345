using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace SolneLio.SecureCopy.DAL
{
    /// <summary>
    /// Reads the log database of a job (its schema is LogDatabase.sql). Each call opens its own
    /// read-only connection, so nothing holds the file between calls.
    /// </summary>
    public class LoggingDataService
    {
        #region Class Member Declarations

        /// <summary>
        /// The fields a sort may name: the columns of the Logs Viewer, in LogsForm's order.
        /// </summary>
        private static readonly string[] m_asSortFields = { "Date", "Level", "Logger", "Status", "Source", "Message" };

        private string m_sDBPath;

        #endregion Class Member Declarations

        #region Methods

        /// <summary>
        /// Chooses the log database sFile in sFolder. Returns false, and never throws, when the
        /// file is not named or not found.
        /// </summary>
        public bool ConnectToDatabase(string sFolder, string sFile)
        {
            m_sDBPath = null;
            try
            {
                if (string.IsNullOrEmpty(sFile))
                {
                    return false;
                }

                string sPath = Path.Combine(sFolder ?? string.Empty, sFile);
                if (!File.Exists(sPath))
                {
                    return false;
                }

                m_sDBPath = sPath;
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a read-only connection to the database chosen by ConnectToDatabase. The caller
        /// closes it.
        /// </summary>
        public SQLiteConnection OpenConnection()
        {
            SQLiteConnectionStringBuilder oBuilder = new SQLiteConnectionStringBuilder();
            oBuilder.DataSource = m_sDBPath;
            oBuilder.FailIfMissing = true;
            oBuilder.ReadOnly = true;

            SQLiteConnection oConnection = new SQLiteConnection(oBuilder.ConnectionString);
            oConnection.Open();
            return oConnection;
        }

        /// <summary>
        /// Counts the messages that LoadJobMessages returns for the same filters. A null filter
        /// lets every value through.
        /// </summary>
        public long CountJobMessages(string sLevel, string sStatus, string sType)
        {
            using (SQLiteConnection oConnection = OpenConnection())
            using (SQLiteCommand oCommand = oConnection.CreateCommand())
            {
                oCommand.CommandText = "SELECT COUNT(*) FROM JobMessages" + Where(oCommand, sLevel, sStatus, sType);
                return Convert.ToInt64(oCommand.ExecuteScalar());
            }
        }

        /// <summary>
        /// Loads nCount messages from row nOffset (-1 for no limit and no offset) into the table
        /// "Table". sSort is "+" or "-" and a field of the Logs Viewer; otherwise the rows keep
        /// their logged order. sGroupBy is never given by the viewer and is not used.
        /// </summary>
        public DataSet LoadJobMessages(string sLevel, string sStatus, string sType, string sGroupBy, int nCount, int nOffset, string sSort)
        {
            DataSet oDataSet = new DataSet();
            if (m_sDBPath == null)
            {
                // Mono's ListView asks for rows to cache while it is empty, before any log is
                // chosen: with no database the log has no rows.
                oDataSet.Tables.Add("Table");
                return oDataSet;
            }
            using (SQLiteConnection oConnection = OpenConnection())
            using (SQLiteDataAdapter oAdapter = new SQLiteDataAdapter(CreateJobMessageCommand(oConnection, sLevel, sStatus, sType, nCount, nOffset, sSort)))
            {
                oAdapter.Fill(oDataSet);
            }
            return oDataSet;
        }

        /// <summary>
        /// Reads the same rows as LoadJobMessages, the seven text columns Date, Level, Logger,
        /// Status, Source, Message and Exception. Closing the reader closes its connection.
        /// </summary>
        public SQLiteDataReader CreateJobMessageReader(string sLevel, string sStatus, string sType, string sGroupBy, int nCount, int nOffset, string sSort)
        {
            SQLiteConnection oConnection = OpenConnection();
            return CreateJobMessageCommand(oConnection, sLevel, sStatus, sType, nCount, nOffset, sSort).ExecuteReader(CommandBehavior.CloseConnection);
        }

        #endregion Methods

        #region Helpers

        private static SQLiteCommand CreateJobMessageCommand(SQLiteConnection oConnection, string sLevel, string sStatus, string sType, int nCount, int nOffset, string sSort)
        {
            SQLiteCommand oCommand = oConnection.CreateCommand();
            oCommand.CommandText = "SELECT Date, Level, Logger, Status, Source, Message, Exception FROM JobMessages"
                + Where(oCommand, sLevel, sStatus, sType)
                + OrderBy(sSort)
                + " LIMIT @Count OFFSET @Offset";
            oCommand.Parameters.AddWithValue("@Count", nCount);
            oCommand.Parameters.AddWithValue("@Offset", nOffset);
            return oCommand;
        }

        /// <summary>
        /// The type filter is a file's kind, the Extension column.
        /// </summary>
        private static string Where(SQLiteCommand oCommand, string sLevel, string sStatus, string sType)
        {
            string[] asFields = { "Level", "Status", "Extension" };
            string[] asValues = { sLevel, sStatus, sType };

            List<string> lsTerms = new List<string>();
            for (int i = 0; i < asFields.Length; i++)
            {
                if (asValues[i] != null)
                {
                    lsTerms.Add(asFields[i] + " = @" + asFields[i]);
                    oCommand.Parameters.AddWithValue("@" + asFields[i], asValues[i]);
                }
            }
            return lsTerms.Count == 0 ? "" : " WHERE " + string.Join(" AND ", lsTerms);
        }

        /// <summary>
        /// Rows that sort equal keep their logged order, so paging is stable.
        /// </summary>
        private static string OrderBy(string sSort)
        {
            if (sSort != null && sSort.Length > 1 && (sSort[0] == '+' || sSort[0] == '-')
                && Array.IndexOf(m_asSortFields, sSort.Substring(1)) >= 0)
            {
                return " ORDER BY " + sSort.Substring(1) + (sSort[0] == '-' ? " DESC" : " ASC") + ", rowid";
            }
            return " ORDER BY rowid";
        }

        #endregion Helpers
    }
}
