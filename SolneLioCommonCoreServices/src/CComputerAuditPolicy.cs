/*
 * Describes one audit setting: whether auditing is on for a given category and event type, kept as
 * a plain mutable object. The MarshalAs attributes make interop marshal the Enabled flag as a
 * single byte.
 */
using System.Runtime.InteropServices;

namespace SolneLio.Common.CoreServices
{
    public class CComputerAuditPolicy
    {

        #region Protected/Private members
        protected bool m_bEnabled;
        protected PolicyAuditCategoryEnum m_eAuditCategory;
        protected PolicyAuditEventTypeEnum m_eAuditEventType;
        #endregion

        #region Public Properties
        public bool Enabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_bEnabled; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_bEnabled = value; }
        }

        public PolicyAuditCategoryEnum AuditCategory
        {
            get { return this.m_eAuditCategory; }
            set { this.m_eAuditCategory = value; }
        }

        public PolicyAuditEventTypeEnum AuditEventType
        {
            get { return this.m_eAuditEventType; }
            set { this.m_eAuditEventType = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Enabled false and both enum fields at their zero value.
        /// </summary>
        public CComputerAuditPolicy()
        {
        }
        #endregion

        /// <summary>
        /// Adds nothing to List&lt;T&gt;, so null entries and duplicates are allowed.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CComputerAuditPolicyList : System.Collections.Generic.List<CComputerAuditPolicy>
        {
        }

    }

}
