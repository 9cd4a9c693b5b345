/*
 * Holds eight integer settings for computer account passwords and lockouts as a plain mutable
 * object, with no validation, conversion or units applied to any value. Each public property reads
 * and writes its own protected field directly, so derived classes can also change the fields
 * without going through the properties. A nested list type groups several policies together.
 */
namespace SolneLio.Common.CoreServices
{
    public class CComputerAccountPolicy
    {
        #region Constructors
        /// <summary>
        /// Leaves every field at its default of zero, so a new instance reports zero for all eight
        /// settings until each setter is called.
        /// </summary>
        public CComputerAccountPolicy()
        {
        }
        #endregion

        #region Protected/Private members
        /// <summary>
        /// These fields are protected and are never range-checked, so negative values are accepted.
        /// A minimum password age greater than the maximum age is also not rejected.
        /// </summary>
        protected int m_iMinPasswordLength;
        protected int m_iMaxPasswordAge;
        protected int m_iMinPasswordAge;
        protected int m_iForceLogoff;
        protected int m_iPasswordHistoryLength;
        protected int m_iLockoutDuration;
        protected int m_iLockoutObservationWindow;
        protected int m_iLockoutThreshold;
        #endregion

        #region Public Properties
        public int MinPasswordLength
        {
            get { return this.m_iMinPasswordLength; }
            set { this.m_iMinPasswordLength = value; }
        }

        public int MaxPasswordAge
        {
            get { return this.m_iMaxPasswordAge; }
            set { this.m_iMaxPasswordAge = value; }
        }

        public int MinPasswordAge
        {
            get { return this.m_iMinPasswordAge; }
            set { this.m_iMinPasswordAge = value; }
        }

        public int ForceLogoff
        {
            get { return this.m_iForceLogoff; }
            set { this.m_iForceLogoff = value; }
        }
        public int PasswordHistoryLength
        {
            get { return this.m_iPasswordHistoryLength; }
            set { this.m_iPasswordHistoryLength = value; }
        }

        public int LockoutDuration
        {
            get { return this.m_iLockoutDuration; }
            set { this.m_iLockoutDuration = value; }
        }

        public int LockoutObservationWindow
        {
            get { return this.m_iLockoutObservationWindow; }
            set { this.m_iLockoutObservationWindow = value; }
        }

        public int LockoutThreshold
        {
            get { return this.m_iLockoutThreshold; }
            set { this.m_iLockoutThreshold = value; }
        }

        #endregion

        /// <summary>
        /// Names the indexer inherited from the generic list as the default member. The list adds
        /// no members, so ordering, duplicates and null entries behave exactly as in List&lt;T&gt;.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CComputerAccountPolicyList : System.Collections.Generic.List<CComputerAccountPolicy>
        {
        }

    }

}
