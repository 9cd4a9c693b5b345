/*
 * Describes one storage target of a DFS root: the target's state and the computer and share that
 * hold it. These are set through the three-argument constructor or the property setters.
 * CDfsStorageList is the plain list type that CDfsRoot uses for its targets.
 */
namespace SolneLio.Common.CoreServices
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public class CDfsStorage : IDisposable
    {
        protected DfsStorageStateEnum m_eState;
        protected string m_szComputerName;
        protected string m_szShareName;

        /// <summary>
        /// Stores the arguments as given, with no check for null or empty names.
        /// </summary>
        public CDfsStorage(DfsStorageStateEnum state, string ComputerName, string ShareName)
        {
            this.m_eState = state;
            this.m_szComputerName = ComputerName;
            this.m_szShareName = ShareName;
        }

        public CDfsStorage()
        {
        }

        private void Cleanup()
        {
        }

        public DfsStorageStateEnum State
        {
            get => 
                this.m_eState;
            set => 
                this.m_eState = value;
        }

        public string ComputerName
        {
            get => 
                this.m_szComputerName;
            set => 
                this.m_szComputerName = value;
        }

        public string ShareName
        {
            get => 
                this.m_szShareName;
            set => 
                this.m_szShareName = value;
        }

        /// <summary>
        /// Cleanup runs only on the disposing path. A call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [DefaultMember("Item")]
        public class CDfsStorageList : List<CDfsStorage>
        {
        }
    }
}
