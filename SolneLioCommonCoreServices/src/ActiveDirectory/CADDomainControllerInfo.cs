/*
 * Holds one domain controller's names, site and role flags as plain fields behind get/set
 * properties, with no checks and no derived values. CADDomain.GetDomainControllers sets only
 * NetBiosName and IsPDC, so the other strings stay null and the other flags stay false unless a
 * caller sets them. Disposal runs an empty InternalDispose.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace SolneLio.Common.CoreServices.ActiveDirectory {
    public class CADDomainControllerInfo : IDisposable {
        #region public methods

        #region constructor/destructor

        public CADDomainControllerInfo() {
        }

        private void InternalDispose() {
        }

        #endregion

        #endregion

        /// <summary>
        /// The list type is nested, so outside code names it
        /// CADDomainControllerInfo.CADDomainControllerInfoList. DefaultMember marks Item as the
        /// default member for late-bound callers.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CADDomainControllerInfoList : List<CADDomainControllerInfo> {
        }

        #region Class Objects

        protected string m_szNetBiosName;
        protected string m_szDnsHostName;
        protected string m_szSiteName;
        protected string m_szComputerObjectName;
        protected string m_szServerObjectName;
        /// <summary>
        /// GetDomainControllers sets this to true only for the controller whose name matched the
        /// PDC name, ignoring case and the leading backslashes.
        /// </summary>
        protected bool m_bIsPDC;
        protected bool m_bIsGC;
        protected bool m_bDsEnabled;

        #endregion

        #region Public properties

        public string NetBiosName {
            get { return m_szNetBiosName; }
            set { m_szNetBiosName = value; }
        }

        public string DnsHostName {
            get { return m_szDnsHostName; }
            set { m_szDnsHostName = value; }
        }

        public string SiteName {
            get { return m_szSiteName; }
            set { m_szSiteName = value; }
        }

        public string ComputerObjectName {
            get { return m_szComputerObjectName; }
            set { m_szComputerObjectName = value; }
        }

        public string ServerObjectName {
            get { return m_szServerObjectName; }
            set { m_szServerObjectName = value; }
        }

        public bool IsPDC {
            get { return m_bIsPDC; }
            set { m_bIsPDC = value; }
        }

        public bool IsGC {
            get { return m_bIsGC; }
            set { m_bIsGC = value; }
        }

        public bool DsEnabled {
            get { return m_bDsEnabled; }
            set { m_bDsEnabled = value; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup runs only when disposing is true, which is the path that Dispose() takes.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing)
                InternalDispose();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
