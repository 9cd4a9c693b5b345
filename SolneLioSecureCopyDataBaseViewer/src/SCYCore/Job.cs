/*
 * Keeps a copy job's settings as a map from each name to all the values stored under it; the
 * constructor fills the map once, and nothing shown changes it afterwards. Every scalar getter
 * goes through GetText, which takes the first value, and then converts it through GetFlag,
 * GetNumber or GetDate. A missing or unparseable value gives a fixed default instead of an
 * exception. List getters hand back all the values, or null when the name was never stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SolneLio.SecureCopy.SCYCore
{
    /// <summary>
    /// A copy job's settings, as stored in its log database (table JobSettings): each getter
    /// reads the setting named like it without "get".
    /// </summary>
    public class Job
    {
        /// <summary>
        /// A list is created only when a value is added to it, so each list holds at least one
        /// entry and GetText's [0] always finds one. Keys use the dictionary's default comparer, so
        /// lookups are case-sensitive: a stored "sync" is not found by getSync.
        /// </summary>
        private Dictionary<string, List<string>> m_oSettings = new Dictionary<string, List<string>>();
        private bool m_bIsDirty;

        /// <summary>
        /// Takes the settings as name and value pairs; a name given more than once is a list.
        /// </summary>
        public Job(IEnumerable<KeyValuePair<string, string>> aSettings)
        {
            // A repeated name appends in arrival order. The pairs (SourcePaths, A) then
            // (SourcePaths, B) give [A, B], and a scalar getter on such a name sees only A.
            foreach (KeyValuePair<string, string> oSetting in aSettings)
            {
                if (!m_oSettings.ContainsKey(oSetting.Key))
                {
                    m_oSettings[oSetting.Key] = new List<string>();
                }
                m_oSettings[oSetting.Key].Add(oSetting.Value);
            }
        }

        /// <summary>
        /// Marks the job as changed and not yet saved.
        /// </summary>
        public void setIsDirty(bool bIsDirty)
        {
            // Passing false clears the mark again.
            m_bIsDirty = bIsDirty;
        }

        // Flags: 'true' or 'false'; a setting that is not stored is false.
        public bool getCreateInitalDirectory() { return GetFlag("CreateInitalDirectory"); }
        public bool getFatFileTransfer() { return GetFlag("FatFileTransfer"); }
        public bool getAlwaysCopyPerms() { return GetFlag("AlwaysCopyPerms"); }
        public bool getSync() { return GetFlag("Sync"); }
        public bool getSyncStartingAtRoot() { return GetFlag("SyncStartingAtRoot"); }
        public bool getOverrideSecurity() { return GetFlag("OverrideSecurity"); }
        public bool getDontCopyPermissions() { return GetFlag("DontCopyPermissions"); }
        public bool getVerboseLogging() { return GetFlag("VerboseLogging"); }
        public bool getCopyEncryptedFiles() { return GetFlag("CopyEncryptedFiles"); }
        public bool getCopyOfflineFiles() { return GetFlag("CopyOfflineFiles"); }
        public bool getSetTargetArchiveBit() { return GetFlag("SetTargetArchiveBit"); }
        public bool getClearSourceArchiveBit() { return GetFlag("ClearSourceArchiveBit"); }
        public bool getResetSourceLAD() { return GetFlag("ResetSourceLAD"); }
        public bool getSyncTargetDates() { return GetFlag("SyncTargetDates"); }
        public bool getResetAttributesOnTargetFolder() { return GetFlag("ResetAttributesOnTargetFolder"); }
        public bool getVerifyFileCopy() { return GetFlag("VerifyFileCopy"); }
        public bool getRetryOnCopyFailed() { return GetFlag("RetryOnCopyFailed"); }
        public bool getMigrateSidHistory() { return GetFlag("MigrateSidHistory"); }
        public bool getSendEmailNotification() { return GetFlag("SendEmailNotification"); }
        public bool getSendEmailAtJobCompletion() { return GetFlag("SendEmailAtJobCompletion"); }
        public bool getSendEmailAtDateElapsed() { return GetFlag("SendEmailAtDateElapsed"); }
        public bool getSendEmailAtTimeElapsed() { return GetFlag("SendEmailAtTimeElapsed"); }
        public bool getMigrateShares() { return GetFlag("MigrateShares"); }
        public bool getMigrateLocalGroups() { return GetFlag("MigrateLocalGroups"); }
        public bool getIncludeLocalUsers() { return GetFlag("IncludeLocalUsers"); }
        public bool getCopyOnlyLocalGroupsAndUsers() { return GetFlag("CopyOnlyLocalGroupsAndUsers"); }
        public bool getBuiltinDontAppendMembers() { return GetFlag("BuiltinDontAppendMembers"); }
        public bool getFilterFiles() { return GetFlag("FilterFiles"); }
        public bool getFilterExcludePaths() { return GetFlag("FilterExcludePaths"); }
        public bool getFilterBySpecifiedDate() { return GetFlag("FilterBySpecifiedDate"); }
        public bool getFilterByCreatedDate() { return GetFlag("FilterByCreatedDate"); }
        public bool getFilterByModifiedDate() { return GetFlag("FilterByModifiedDate"); }
        public bool getFilterByLastAccessedDate() { return GetFlag("FilterByLastAccessedDate"); }

        // Option codes, counts and sizes; a setting that is not stored is 0.
        public int getCopyOption() { return GetNumber("CopyOption"); }
        public int getCompressionOption() { return GetNumber("CompressionOption"); }
        public int getSharesAction() { return GetNumber("SharesAction"); }
        public int getGroupAlwaysAction() { return GetNumber("GroupAlwaysAction"); }
        public int getGroupsAction() { return GetNumber("GroupsAction"); }
        public int getFilterOption() { return GetNumber("FilterOption"); }
        public int getRecurseDepth() { return GetNumber("RecurseDepth"); }
        /// <summary>
        /// An unset ThreadCount or BatchCount reads as 0, and callers cannot tell an unset value
        /// from a stored 0.
        /// </summary>
        public int getThreadCount() { return GetNumber("ThreadCount"); }
        public int getBatchCount() { return GetNumber("BatchCount"); }
        public int getBatchSize() { return GetNumber("BatchSize"); }
        public int getInterPacketGap() { return GetNumber("InterPacketGap"); }
        public int getRetryAttempts() { return GetNumber("RetryAttempts"); }
        public int getMinBetweenRetries() { return GetNumber("MinBetweenRetries"); }
        public int getMinFileSize() { return GetNumber("MinFileSize"); }
        /// <summary>
        /// Sizes are Int32 too: a stored value above 2147483647 fails to parse and reads as 0, the
        /// same as an unset one.
        /// </summary>
        public int getMaxFileSize() { return GetNumber("MaxFileSize"); }

        // Texts; a setting that is not stored is empty.
        public string getFFMapFilePath() { return GetText("FFMapFilePath"); }
        public string getLogFileName() { return GetText("LogFileName"); }
        public string getADStartPath() { return GetText("ADStartPath"); }
        public string getJobCompletionTime() { return GetText("JobCompletionTime"); }
        public string getEmailSubjectLine() { return GetText("EmailSubjectLine"); }
        public string getSharesPrePostFix() { return GetText("SharesPrePostFix"); }
        public string getClusterGroupName() { return GetText("ClusterGroupName"); }
        public string getNewUserPassword() { return GetText("NewUserPassword"); }
        public string getDestinationOU() { return GetText("DestinationOU"); }
        public string getGroupAlwaysPrePostFix() { return GetText("GroupAlwaysPrePostFix"); }
        public string getGroupsPrePostfix() { return GetText("GroupsPrePostfix"); }
        public string getMapFilePath() { return GetText("MapFilePath"); }

        // Dates, stored as yyyy:MM:dd:HH:mm:ss; a setting that is not stored is DateTime.MinValue.
        public DateTime getJobCompletionDate() { return GetDate("JobCompletionDate"); }
        public DateTime getMinModifiedDate() { return GetDate("MinModifiedDate"); }
        public DateTime getMaxModifiedDate() { return GetDate("MaxModifiedDate"); }

        // Lists, one stored row an item; a list that is not stored is null.
        public IEnumerable<string> getSourcePaths() { return GetList("SourcePaths"); }
        public IEnumerable<string> getTargetPaths() { return GetList("TargetPaths"); }
        public IEnumerable<string> getEmailRecipients() { return GetList("EmailRecipients"); }
        public IEnumerable<string> getFileFilters() { return GetList("FileFilters"); }
        public IEnumerable<string> getFolderExcludePaths() { return GetList("FolderExcludePaths"); }

        private string GetText(string sName)
        {
            // Only the first stored value is returned, exactly as stored and without trimming.
            return m_oSettings.ContainsKey(sName) ? m_oSettings[sName][0] : string.Empty;
        }

        private bool GetFlag(string sName)
        {
            // The match ignores case but not spaces: "True" and "TRUE" count as set, while "
            // true", "1" and "yes" read as false.
            return GetText(sName).ToLower() == "true";
        }

        private int GetNumber(string sName)
        {
            int n;
            // TryParse sets n to 0 on failure, and that 0 is what gets returned.
            // NumberStyles.Integer allows surrounding spaces and a leading sign but no group
            // separators: " 8 " gives 8, "-3" gives -3 and "1,000" gives 0.
            Int32.TryParse(GetText(sName), NumberStyles.Integer, CultureInfo.InvariantCulture, out n);
            return n;
        }

        private DateTime GetDate(string sName)
        {
            DateTime d;
            // Only this exact colon-separated layout parses. Any other separator or a missing part
            // leaves d at DateTime.MinValue. Parsed dates get DateTimeKind.Unspecified, since
            // DateTimeStyles.None assigns no zone.
            DateTime.TryParseExact(GetText(sName), "yyyy:MM:dd:HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
            return d;
        }

        private IEnumerable<string> GetList(string sName)
        {
            // The stored list itself is returned, not a copy, in the order the pairs arrived. An
            // absent name gives null rather than an empty sequence, so callers must check before
            // enumerating.
            return m_oSettings.ContainsKey(sName) ? m_oSettings[sName] : null;
        }
    }
}
