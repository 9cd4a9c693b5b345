namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// A predefined report over a job's log database, as the Reports tab opens it: SetDB, then
    /// SetSorting, then Preview.
    /// </summary>
    public interface IReport
    {
        /// <summary>
        /// Chooses the log database sFile in sFolder.
        /// </summary>
        void SetDB(string sFolder, string sFile);

        /// <summary>
        /// "Message" or "Source" sorts a listing by that column before its date; "" by date only.
        /// </summary>
        void SetSorting(string sSorting);

        /// <summary>
        /// Shows the report in a window of its own.
        /// </summary>
        void Preview();
    }
}
