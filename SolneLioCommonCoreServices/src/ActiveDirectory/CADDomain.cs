/*
 * Keeps a domain name and turns the domain's browse list of primary and backup controllers into
 * CADDomainControllerInfo records, marking the PDC among them. The name is set by a constructor or
 * the DomainName property, or reset by Init, and GetDomainControllers reads it again on each call.
 * The class also holds a FetchAsync flag and two events, whose protected raise helpers a derived
 * class can call.
 */
#region

using System;
using System.Collections.Generic;
using System.DirectoryServices;

#endregion

namespace SolneLio.Common.CoreServices.ActiveDirectory {
    public class CADDomain : IDisposable {
        #region public methods

        #region constructor/destructor

        public CADDomain(string DomainName) {
            m_szDomainName = DomainName;
        }

        public CADDomain() {
            // The parameterless form stores an empty string rather than null, and
            // GetDomainControllers passes that string on as it is.
            m_szDomainName = "";
        }

        private void InternalDispose() {
        }

        #endregion

        /// <summary>
        /// Lists the domain's primary and backup controllers as the domain's browse list names
        /// them, and marks the one NetGetDCName gives as the PDC. The list is the caller's to
        /// change.
        /// </summary>
        public List<CADDomainControllerInfo> GetDomainControllers() {
            var domainControllers = new List<CADDomainControllerInfo>();
            var domain = new CDomain {DomainName = m_szDomainName};
            // Fetched once per call, before the loop, and compared with every name. When it is
            // null, no controller is marked as the PDC.
            string szPDCName = domain.GetPDCName(m_szDomainName);

            // Only the keys of the returned collection, which are the controller names, are used.
            // ORing the two flags asks for primary and backup controllers in one call.
            foreach (string szName in domain.GetComputerNames(ServerTypeEnum.DomainController |
                                                               ServerTypeEnum.DomainBackupController).Keys) {
                var dcInfo = new CADDomainControllerInfo();
                // Only the name and the PDC flag are filled in, so every other property of the
                // record keeps its default.
                dcInfo.NetBiosName = szName;
                // The PDC's name comes back with a leading "\\".
                dcInfo.IsPDC = szPDCName != null &&
                               szPDCName.TrimStart('\\').Equals(szName, StringComparison.OrdinalIgnoreCase);
                domainControllers.Add(dcInfo);
            }

            return domainControllers;
        }

        #endregion

        [System.Reflection.DefaultMember("Item")]
        public class CADDomainList : List<CADDomain> {
        }

        /// <summary>
        /// The bool is passed by ref, so a value a handler writes to it is seen by the code that
        /// raised the event.
        /// </summary>
        public delegate void FoundObjectHandler(object value0, ref bool value1);

        public delegate void OperationCompleteHandler();

        #region Class Objects

        protected string m_szDomainName;
        protected bool m_bFetchAsync;

        #endregion

        #region Public Events

        public event FoundObjectHandler OnFoundObject;

        public event OperationCompleteHandler OnOperationComplete;

        protected void raise_OnFoundObject(object value0, ref bool value1) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            FoundObjectHandler handler = OnFoundObject;
            if (handler != null)
                handler(value0, ref value1);
        }

        protected void raise_OnOperationComplete() {
            OperationCompleteHandler handler = OnOperationComplete;
            if (handler != null)
                handler();
        }

        #endregion

        #region Public properties

        public string DomainName {
            get { return m_szDomainName; }
            set { m_szDomainName = value; }
        }

        public bool FetchAsync {
            get { return m_bFetchAsync; }
            set { m_bFetchAsync = value; }
        }

        #endregion

        #region Init

        /// <summary>
        /// Only the name is reset; FetchAsync and any event subscriptions are left as they are.
        /// </summary>
        internal void Init() {
            m_szDomainName = "";
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
