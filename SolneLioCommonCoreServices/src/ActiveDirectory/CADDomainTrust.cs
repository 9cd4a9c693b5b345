/*
 * Describes one domain trust: the other domain's NetBIOS and DNS names, the trust's flags, type
 * and attributes, the domain's SID and GUID, and a parent DNS domain name. Each property reads and
 * writes its field directly, with no checks. Disposing a trust does not dispose the
 * CSecurityIdentifier held in DomainSid, so that object and its native SID copy stay with whoever
 * created them.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SolneLio.Common.CoreServices;

#endregion

namespace SolneLio.Common.CoreServices.ActiveDirectory {
    public class CADDomainTrust : IDisposable {
        #region Public methods

        #region constructor/destructor

        public CADDomainTrust() {
        }

        private void InternalDispose() {
        }

        #endregion

        #endregion

        /// <summary>
        /// The list type is nested, so outside code refers to it as
        /// CADDomainTrust.CADDomainTrustList.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CADDomainTrustList : List<CADDomainTrust> {
        }

        #region Class Objects

        protected string m_szNetBiosDomainName;
        protected string m_szDnsDomainName;
        /// <summary>
        /// These three enum fields read as their zero value until they are set.
        /// </summary>
        protected DomainTrustFlagsEnum m_eFlags;
        protected DomainTrustTypeEnum m_eTrustType;
        protected DomainTrustAttributesEnum m_eTrustAttributes;
        /// <summary>
        /// Setting DomainSid stores the very instance the caller passed, not a copy of it.
        /// </summary>
        protected CSecurityIdentifier m_oDomainSid;
        /// <summary>
        /// Reads as Guid.Empty until it is set.
        /// </summary>
        protected Guid m_oDomainGuid;
        protected string m_szParentDnsDomainName;

        #endregion

        #region Public properties

        public string NetBiosDomainName {
            get { return m_szNetBiosDomainName; }
            set { m_szNetBiosDomainName = value; }
        }

        public string DnsDomainName {
            get { return m_szDnsDomainName; }
            set { m_szDnsDomainName = value; }
        }

        public DomainTrustFlagsEnum Flags {
            get { return m_eFlags; }
            set { m_eFlags = value; }
        }

        public DomainTrustTypeEnum TrustType {
            get { return m_eTrustType; }
            set { m_eTrustType = value; }
        }

        public DomainTrustAttributesEnum TrustAttributes {
            get { return m_eTrustAttributes; }
            set { m_eTrustAttributes = value; }
        }

        public CSecurityIdentifier DomainSid {
            get { return m_oDomainSid; }
            set { m_oDomainSid = value; }
        }

        public Guid DomainGuid {
            get { return m_oDomainGuid; }
            set { m_oDomainGuid = value; }
        }

        public string ParentDnsDomainName {
            get { return m_szParentDnsDomainName; }
            set { m_szParentDnsDomainName = value; }
        }

        #endregion

        #region IDisposable Members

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
