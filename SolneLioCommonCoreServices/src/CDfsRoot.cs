/*
 * Holds the description of one DFS root as plain settable values: its entry path, comment, state,
 * flavor, timeout, GUID and the list of storage targets behind it. Values reach it only through
 * the property setters or, because the fields are protected, from derived classes. The one static
 * helper lists the computers of a domain that advertise the DFS server type.
 */
namespace SolneLio.Common.CoreServices
{
    using System;
    using System.Runtime.InteropServices;

    public class CDfsRoot : IDisposable
    {
        protected string m_szEntryPath;
        protected string m_szComment;
        protected DfsVolumeStateEnum m_eDfsState;
        protected DfsVolumeFlavorEnum m_eDfsFlavor;
        protected uint m_ulTimeout;
        protected Guid m_gGuid;
        /// <summary>
        /// The setter stores the list reference it is given, so later changes the caller makes
        /// through that list also show here.
        /// </summary>
        protected CDfsStorage.CDfsStorageList m_lstStorageTargets;

        /// <summary>
        /// Building the CDomain runs Refresh, so this throws when no controller is found for
        /// DomainName. Async is false, so the computers come back in the returned list rather than
        /// through events.
        /// </summary>
        public static CComputer.CComputerSortedList GetComputersWithDfsRoots(string DomainName) => 
            new CDomain(DomainName).GetComputers(ServerTypeEnum.DFS, false);

        public CDfsRoot()
        {
        }

        private void Cleanup()
        {
        }

        public string EntryPath
        {
            get => 
                this.m_szEntryPath;
            set => 
                this.m_szEntryPath = value;
        }

        public string Comment
        {
            get => 
                this.m_szComment;
            set => 
                this.m_szComment = value;
        }

        public DfsVolumeStateEnum DfsState
        {
            get => 
                this.m_eDfsState;
            set => 
                this.m_eDfsState = value;
        }

        public DfsVolumeFlavorEnum DfsFlavor
        {
            get => 
                this.m_eDfsFlavor;
            set => 
                this.m_eDfsFlavor = value;
        }

        public uint Timeout
        {
            get => 
                this.m_ulTimeout;
            set => 
                this.m_ulTimeout = value;
        }

        public Guid DfsGuid
        {
            get => 
                this.m_gGuid;
            set => 
                this.m_gGuid = value;
        }

        public CDfsStorage.CDfsStorageList StorageTargets
        {
            get => 
                this.m_lstStorageTargets;
            set => 
                this.m_lstStorageTargets = value;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Calls the overridable Dispose(bool), which is empty in this class, so a derived class
        /// can add its own release step there.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
