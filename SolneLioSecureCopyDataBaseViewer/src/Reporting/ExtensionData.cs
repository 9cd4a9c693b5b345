namespace SolneLio.SecureCopy.Reporting
{
    /// <summary>
    /// The files of one kind: how many the job copied, skipped and purged, and their sizes in
    /// bytes. The figures are long, since the file-type table sorts them as long.
    /// </summary>
    public class ExtensionData
    {
        public string sExt;
        public long nCopiedCount;
        public long nCopiedSize;
        public long nSkippedCount;
        public long nSkippedSize;
        public long nPurgedCount;
        public long nPurgedSize;
    }
}
