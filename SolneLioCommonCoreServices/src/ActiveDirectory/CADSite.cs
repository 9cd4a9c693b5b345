/*
 * Pairs a site name with a DNS domain name. Both are plain get/set strings that read as null until
 * set, and Dispose only runs the empty InternalDispose through the standard disposing pattern.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace SolneLio.Common.CoreServices.ActiveDirectory {
    public class CADSite : IDisposable {
        #region public methods

        #region constructor/destructor

        public CADSite() {
        }

        private void InternalDispose() {
        }

        #endregion

        #endregion

        /// <summary>
        /// The list type is nested, so outside code writes CADSite.CADSiteList. DefaultMember names
        /// Item as the default member.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CADSiteList : List<CADSite> {
        }

        #region Class Objects

        protected string m_szDnsDomainName;
        protected string m_szSiteName;

        #endregion

        #region Public properties

        public string DnsDomainName {
            get { return m_szDnsDomainName; }
            set { m_szDnsDomainName = value; }
        }

        public string SiteName {
            get { return m_szSiteName; }
            set { m_szSiteName = value; }
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                InternalDispose();
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
