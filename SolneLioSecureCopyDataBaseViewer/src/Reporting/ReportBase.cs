using System.Data;
using System.IO;
using System.Windows.Forms;

using SolneLio.SecureCopy.DAL;

namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// What every report shares: its log database, its sorting and its window. CreateTable builds
    /// the report's rows, which Preview shows.
    /// </summary>
    public abstract class ReportBase : IReport
    {
        protected LoggingDataService m_oLDS = new LoggingDataService();
        protected string m_sSorting = "";
        private string m_sTitle;

        protected ReportBase(string sTitle)
        {
            m_sTitle = sTitle;
        }

        public void SetDB(string sFolder, string sFile)
        {
            if (!m_oLDS.ConnectToDatabase(sFolder, sFile))
            {
                throw new FileNotFoundException("Log database not found.", sFile);
            }
        }

        public void SetSorting(string sSorting)
        {
            m_sSorting = sSorting ?? "";
        }

        /// <summary>
        /// The report's rows, read from the log database.
        /// </summary>
        public abstract DataTable CreateTable();

        /// <summary>
        /// Shows the rows in a read-only grid; the window is not modal and closes like any other.
        /// </summary>
        public void Preview()
        {
            DataGridView dgvReport = new DataGridView();
            dgvReport.Dock = DockStyle.Fill;
            dgvReport.ReadOnly = true;
            dgvReport.AllowUserToAddRows = false;
            dgvReport.AllowUserToDeleteRows = false;
            dgvReport.RowHeadersVisible = false;
            dgvReport.DataSource = CreateTable();

            Form oForm = new Form();
            oForm.Text = m_sTitle;
            oForm.Size = new System.Drawing.Size(800, 500);
            oForm.StartPosition = FormStartPosition.CenterScreen;
            oForm.Controls.Add(dgvReport);
            oForm.Show();
            // The columns fit their text once the grid is bound, which is when it is shown.
            dgvReport.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }
}
