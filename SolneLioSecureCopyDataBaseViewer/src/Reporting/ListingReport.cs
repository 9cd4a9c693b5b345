using System;
using System.Data;
using System.Data.SQLite;

namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// The log rows whose Status or Logger holds the report's marker: Date, Status, Source and
    /// Message, by the chosen column and then by date.
    /// </summary>
    public class ListingReport : ReportBase
    {
        private static readonly string[] m_asSortFields = { "Message", "Source" };

        private string m_sField;
        private string m_sMarker;

        /// <param name="sField">"Status" or "Logger", the column that holds the marker.</param>
        public ListingReport(string sTitle, string sField, string sMarker)
            : base(sTitle)
        {
            m_sField = sField;
            m_sMarker = sMarker;
        }

        public override DataTable CreateTable()
        {
            string sOrderBy = Array.IndexOf(m_asSortFields, m_sSorting) >= 0 ? m_sSorting + ", " : "";

            DataTable oTable = new DataTable();
            using (SQLiteConnection oConnection = m_oLDS.OpenConnection())
            using (SQLiteCommand oCommand = new SQLiteCommand(
                "SELECT Date, Status, Source, Message FROM JobMessages WHERE " + m_sField + " = @Marker"
                + " ORDER BY " + sOrderBy + "Date, rowid", oConnection))
            using (SQLiteDataAdapter oAdapter = new SQLiteDataAdapter(oCommand))
            {
                oCommand.Parameters.AddWithValue("@Marker", m_sMarker);
                oAdapter.Fill(oTable);
            }
            return oTable;
        }
    }
}
