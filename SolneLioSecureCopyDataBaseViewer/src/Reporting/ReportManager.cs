using System;

namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// Gives the predefined reports by the keys of the Reports tab's links.
    /// </summary>
    public class ReportManager
    {
        private static readonly ReportManager m_oInstance = new ReportManager();

        public static ReportManager Instance
        {
            get { return m_oInstance; }
        }

        /// <summary>
        /// Returns a new report for sKey; the listing reports pick their rows by a Status or a
        /// Logger value of the log (see LogDatabase.sql).
        /// </summary>
        public IReport GetReport(string sKey)
        {
            switch (sKey)
            {
                case "summary":
                    return new SummaryReport("Summary Report");
                case "errors":
                    return new ListingReport("Errors Report", "Status", "Error");
                case "skipped":
                    return new ListingReport("Skipped Files Report", "Status", "Skipped");
                case "purged":
                    return new ListingReport("Purged Files and Folders Report", "Status", "Purged");
                case "verify":
                    return new ListingReport("File Verification Report", "Logger", "Verify");
                case "lgu":
                    return new ListingReport("Local Groups and Users Report", "Logger", "LocalGroupsUsers");
                case "license":
                    return new ListingReport("License Information Report", "Logger", "License");
                case "licensed_server":
                    return new ListingReport("Tracked Licensed Server Report", "Logger", "LicensedServer");
                default:
                    throw new ArgumentException("Unknown report: " + sKey, "sKey");
            }
        }
    }
}
