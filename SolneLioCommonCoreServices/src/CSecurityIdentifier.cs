/*
 * Wraps a Windows security identifier. It keeps its own LocalAlloc'd copy of the binary SID and
 * its "S-1-..." text, and resolves the account name, domain and type through LookupAccountSid on a
 * chosen computer only when they are first read. Each constructor that is given or builds a SID
 * passes it to Fill. Fill checks, copies and renders the SID, then consults a static cache keyed
 * by SID text: the first instance for a text is stored there, and later instances copy their names
 * and type from it. GetSAMAccountDisplayName and GetAccountObjectFromSid turn the resolved data
 * into a display string or a CUser or CGroup, and Dispose frees the native copy.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace SolneLio.Common.CoreServices {
    [Serializable()]
    public partial class CSecurityIdentifier : IDisposable {
        #region Class Objects

        /// <summary>
        /// The computer that LookupAccountSid runs against. Fill sets it to the local machine name
        /// when it is given null.
        /// </summary>
        protected string m_szComputerName;
        /// <summary>
        /// Fill sets this when the binary SID is at most 16 bytes long.
        /// </summary>
        protected bool m_bIsBuiltinAccount;
        /// <summary>
        /// Read only by the builtin-alias branch of GetSAMAccountDisplayName.
        /// </summary>
        protected bool m_bTranslateBuiltinToMachineName;
        protected string m_szSidText;
        protected string m_szSAMAccountDomain;
        protected string m_szSAMAccountName;
        /// <summary>
        /// Stays NotDefined until a type is given or a lookup runs. A failed lookup turns
        /// NotDefined into Unknown.
        /// </summary>
        protected SecurityIdentifierTypeEnum m_SidUse;

        /// <summary>
        /// The instance's own copy, allocated in Fill and released with LocalFree by
        /// InternalDispose or FreeSID. It stays null when Fill never received a valid SID.
        /// </summary>
        private unsafe void* m_pSid;
        /// <summary>
        /// Static and shared by every instance, keyed by SID text and created on first use. Each
        /// cached instance stays referenced here until ClearSidCache replaces the dictionary.
        /// </summary>
        private static HybridDictionary m_SidCache;
        private bool m_bSidLookupComplete;

        /// <summary>
        /// The first instance stored for a text is kept. Adding a later instance with the same text
        /// does nothing, and a null argument throws NullReferenceException.
        /// </summary>
        public static void AddSidToCache(CSecurityIdentifier Sid) {
            if (m_SidCache == null)
                m_SidCache = new HybridDictionary(1);

            if (!m_SidCache.Contains(Sid.m_szSidText))
                m_SidCache.Add(Sid.m_szSidText, Sid);
        }

        public static CSecurityIdentifier FindSidInCache(string TextualSid) {
            if (m_SidCache == null)
                return null;

            // The indexer yields null for a missing key, and the as-cast yields null for anything
            // that is not a CSecurityIdentifier.
            return m_SidCache[TextualSid] as CSecurityIdentifier;
        }

        public static void ClearSidCache() {
            // The old dictionary is dropped, not emptied entry by entry. The instances it held are
            // not disposed, so their native SIDs live on with whoever still references them.
            m_SidCache = new HybridDictionary(1);
        }

        public static CSecurityIdentifierList GetWellKnownSids() {
            // The scan covers the whole cache, not only the fifteen entries just added. Any cached
            // SID whose type resolves to WellKnownGroup is returned, and every unresolved entry
            // triggers a lookup.
            CacheWellKnownSids();
            var wellKnownSids = new CSecurityIdentifierList();

            foreach (CSecurityIdentifier curSid in m_SidCache.Values) {
                // A failed lookup leaves the type Unknown, so that entry is left out of the
                // result.
                if (!curSid.m_bSidLookupComplete)
                    curSid.LookupSidInformation();

                if (curSid.m_SidUse == SecurityIdentifierTypeEnum.WellKnownGroup)
                    wellKnownSids.Add(curSid);
            }

            return wellKnownSids;
        }

        [System.Reflection.DefaultMember("Item")]
        public class CSecurityIdentifierList : List<CSecurityIdentifier> {
        }

        /// <summary>
        /// The keys are strings, so adding a duplicate key throws ArgumentException.
        /// </summary>
        [System.Reflection.DefaultMember("Item")]
        public class CSecurityIdentifierSortedList : SortedList<string, CSecurityIdentifier> {
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        ///     This constructor can be used to initialize the SID itself or with any
        ///     of the optional arguments.  The passed in arguments are used to
        ///     initialize the appropriate data members of the class.
        /// </summary>
        public unsafe CSecurityIdentifier(_SID_IDENTIFIER_AUTHORITY* IdentifierAuthority, byte nSubAuthorityCount,
            uint dwSubAuthority0, uint dwSubAuthority1, uint dwSubAuthority2, uint dwSubAuthority3, uint dwSubAuthority4,
            uint dwSubAuthority5, uint dwSubAuthority6, uint dwSubAuthority7, int bThrowExceptionOnFailure) {
            // Everything, including error handling, happens in AllocAndInitSid. On failure with a
            // zero flag, the instance stays without a SID.
            AllocAndInitSid(IdentifierAuthority, nSubAuthorityCount, dwSubAuthority0, dwSubAuthority1, dwSubAuthority2,
                dwSubAuthority3, dwSubAuthority4, dwSubAuthority5, dwSubAuthority6, dwSubAuthority7,
                bThrowExceptionOnFailure);
        }

        /// <summary>
        ///     This constructor can be used to initialize the SID itself or with any
        ///     of the optional arguments.  The passed in arguments are used to
        ///     initialize the appropriate data members of the class.
        /// </summary>
        public unsafe CSecurityIdentifier(byte[] ADObjectSid, string ComputerName) {
            int iSidSize = ADObjectSid.Length;
            // Fill needs a pointer, so the bytes are first copied to unmanaged memory. Fill makes
            // its own LocalAlloc copy, which is why the temporary buffer can be freed straight
            // afterwards.
            IntPtr lpAddress = Marshal.AllocHGlobal(iSidSize);
            Marshal.Copy(ADObjectSid, 0, lpAddress, ADObjectSid.Length);

            m_bSidLookupComplete = false;
            m_bTranslateBuiltinToMachineName = false;

            // A null domain leaves the domain unset until the cache copy or a lookup supplies it.
            Fill((void*) lpAddress, SecurityIdentifierTypeEnum.NotDefined, ComputerName, null);
            Marshal.FreeHGlobal(lpAddress);
        }

        /// <summary>
        ///     This constructor can be used to initialize the SID itself or with any
        ///     of the optional arguments.  The passed in arguments are used to
        ///     initialize the appropriate data members of the class.
        /// </summary>
        public unsafe CSecurityIdentifier(IntPtr pSid, SecurityIdentifierTypeEnum SidType, string ComputerName) {
            m_bSidLookupComplete = false;
            m_bTranslateBuiltinToMachineName = false;
            // pSid is only read, because Fill copies it, so the caller keeps ownership of that
            // memory.
            Fill((void*) pSid, SidType, ComputerName, null);
        }

        /// <summary>
        ///     This constructor can be used to initialize the SID itself or with any
        ///     of the optional arguments.  The passed in arguments are used to
        ///     initialize the appropriate data members of the class.
        /// </summary>
        public unsafe CSecurityIdentifier(IntPtr pSid, string ComputerName) {
            m_bSidLookupComplete = false;
            m_bTranslateBuiltinToMachineName = false;
            Fill((void*) pSid, SecurityIdentifierTypeEnum.NotDefined, ComputerName, null);
        }

        /// <summary>
        ///     This constructor just initializes the class.  The data members will be initialized
        ///     at a later point using one of the provided methods.
        /// </summary>
        public CSecurityIdentifier() {
            // The instance holds no SID until Fill is called on it, as GetSidFromAccountName does.
            m_bSidLookupComplete = false;
            m_bTranslateBuiltinToMachineName = false;
        }

        private unsafe void InternalDispose() {
            if (m_pSid != null) {
                // Setting the pointer to null after freeing makes a second Dispose or FreeSID do
                // nothing.
                NativeMethods.API_LocalFree(m_pSid);
                m_pSid = null;
            }
        }

        #endregion

        #region public properties

        public string SidText {
            get { return m_szSidText; }
            // The setter changes only the text. It changes neither the binary SID nor the cache
            // key the instance was stored under.
            set { m_szSidText = value; }
        }

        public string SAMAccountDomain {
            get {
                // While the lookup keeps failing, every read of this property runs it again.
                if (!m_bSidLookupComplete) LookupSidInformation();

                return m_szSAMAccountDomain;
            }
            set { m_szSAMAccountDomain = value; }
        }

        public string SAMAccountName {
            get {
                if (!m_bSidLookupComplete) LookupSidInformation();

                return m_szSAMAccountName;
            }
            set { m_szSAMAccountName = value; }
        }

        public string SAMAccountDisplayName {
            get { return GetSAMAccountDisplayName(); }
        }

        public string AccountDomain {
            get {
                if (!m_bSidLookupComplete) LookupSidInformation();

                return m_szSAMAccountDomain;
            }
            // AccountDomain and AccountName share their fields with the SAM properties; they are
            // the same data under a second name.
            set { m_szSAMAccountDomain = value; }
        }

        public string AccountName {
            get {
                if (!m_bSidLookupComplete) LookupSidInformation();

                return m_szSAMAccountName;
            }
            set { m_szSAMAccountName = value; }
        }

        public string AccountDisplayName {
            get { return GetSAMAccountDisplayName(); }
        }

        public SecurityIdentifierTypeEnum SidType {
            get {
                if (!m_bSidLookupComplete) LookupSidInformation();

                return m_SidUse;
            }
            // Setting the type does not mark the lookup complete, so a later read can still run a
            // lookup and overwrite the value on success.
            set { m_SidUse = value; }
        }

        public string ComputerName {
            get { return m_szComputerName; }
            set { m_szComputerName = value; }
        }

        public bool IsBuiltinAccount {
            get { return m_bIsBuiltinAccount; }
            set { m_bIsBuiltinAccount = value; }
        }

        public bool TranslateBuiltinToMachineName {
            get { return m_bTranslateBuiltinToMachineName; }
            set { m_bTranslateBuiltinToMachineName = value; }
        }

        public unsafe void* pSid {
            get { return m_pSid; }
        }

        public unsafe IntPtr BinarySid {
            // The pointer is the instance's own copy and is valid only until Dispose or FreeSID is
            // called.
            get { return (IntPtr) pSid; }
        }

        public bool LookupComplete {
            get { return m_bSidLookupComplete; }
            // Setting this to true stops all further lookups, so the getters return whatever the
            // fields hold at that point.
            set { m_bSidLookupComplete = value; }
        }

        #endregion

        #region Methods

        public object GetAccountObject() {
            return GetAccountObjectFromSid(this);
        }

        internal unsafe uint Size {
            // The length in bytes of the held SID, which must be non-null.
            get { return NativeMethods.API_GetLengthSid(m_pSid); }
        }

        internal string GetSAMAccountDisplayName() {
            if (!m_bSidLookupComplete) LookupSidInformation();

            if (!m_bSidLookupComplete) LookupSidInformation();

            // Each type gets its own format. The types with no usable name (deleted, invalid,
            // unknown) fall back to the SID text.
            switch (m_SidUse) {
                case SecurityIdentifierTypeEnum.User:
                    // For a user, the computer name is cut at the first dot and compared with the
                    // domain, with backslashes removed and case ignored. For example, computer
                    // "SRV01.corp.local" with domain "SRV01" and name "admin" gives
                    // "\\SRV01\admin", while domain "CORP" gives "CORP\admin".
                    string szComputerName = m_szComputerName;
                    if (szComputerName.IndexOf(".") != -1)
                        szComputerName = szComputerName.Substring(0, szComputerName.IndexOf("."));

                    if (szComputerName.Replace(@"\", "").Equals(m_szSAMAccountDomain.Replace(@"\", ""),
                        StringComparison.CurrentCultureIgnoreCase)) {
                        // This avoids doubling the prefix when the domain already starts with
                        // "\\".
                        if (m_szSAMAccountDomain.StartsWith(@"\\"))
                            return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                        return @"\\" + m_szSAMAccountDomain + @"\" + m_szSAMAccountName;
                    }

                    return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                case SecurityIdentifierTypeEnum.Group:
                    return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                case SecurityIdentifierTypeEnum.Domain:
                    return m_szSAMAccountName;

                case SecurityIdentifierTypeEnum.Alias:
                    // For a builtin alias with translation on, the computer's short name replaces
                    // the domain: "srv01.corp.local" with name "Administrators" gives
                    // "\\srv01\Administrators". Without translation, the domain comes from the
                    // lookup.
                    if (m_bIsBuiltinAccount) {
                        if (m_bTranslateBuiltinToMachineName) {
                            string szComputer = m_szComputerName;
                            int intPos = szComputer.IndexOf(".");

                            if (intPos != -1) szComputer = szComputer.Substring(0, intPos);

                            return @"\\" + szComputer + @"\" + m_szSAMAccountName;
                        }

                        return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;
                    }

                    // As in the User branch, the computer's short name (before the first dot) must
                    // equal the domain, so computer "srv01a" does not match domain "srv01".
                    if (m_szComputerName.Replace(@"\", "").ToUpper().Split('.')[0].Equals(
                        m_szSAMAccountDomain.Replace(@"\", "").ToUpper())) {
                        if (m_szSAMAccountDomain.StartsWith(@"\\"))
                            return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                        return @"\\" + m_szSAMAccountDomain + @"\" + m_szSAMAccountName;
                    }

                    return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                case SecurityIdentifierTypeEnum.WellKnownGroup:
                    // With an empty domain, only the name is returned, with no leading backslash.
                    if (m_szSAMAccountDomain.Length == 0)
                        return m_szSAMAccountName;

                    return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                case SecurityIdentifierTypeEnum.DeletedAccount:
                    return m_szSidText;

                case SecurityIdentifierTypeEnum.Invalid:
                    return m_szSidText;

                case SecurityIdentifierTypeEnum.Unknown:
                    return m_szSidText;

                case SecurityIdentifierTypeEnum.Computer:
                    // Computer accounts always get the "\\" prefix, whatever the domain is.
                    return @"\\" + m_szSAMAccountDomain + @"\" + m_szSAMAccountName;

                default:
                    return m_szSAMAccountDomain + @"\" + m_szSAMAccountName;
            }
        }


        internal unsafe void Fill(void* pSid, SecurityIdentifierTypeEnum SidType, string ComputerName, string DomainName
            ) {
            // If the SID is invalid, Fill returns before touching any field, so m_pSid stays null
            // and the instance is never cached.
            if (0 == NativeMethods.API_IsValidSid(pSid))
                return;

            if (ComputerName == null)
                m_szComputerName = Environment.MachineName;

            else
                m_szComputerName = ComputerName;

            // The copy is sized by GetLengthSid and filled by CopySid, so the caller's buffer can
            // be freed once Fill returns.
            m_pSid = NativeMethods.API_LocalAlloc(0x40u, NativeMethods.API_GetLengthSid(pSid));
            NativeMethods.API_CopySid(NativeMethods.API_GetLengthSid(pSid), m_pSid, pSid);
            m_szSidText = GetTextualSid(m_pSid);
            int iIsBuiltin;
            // A SID is 8 bytes plus 4 per sub-authority. Two sub-authorities make 16 bytes and
            // count as builtin; five make 28 bytes and do not.
            if (NativeMethods.API_GetLengthSid(pSid) > 16)
                iIsBuiltin = 0;
            else
                iIsBuiltin = 1;
            m_bIsBuiltinAccount = (iIsBuiltin != 0);

            if (DomainName != null)
                m_szSAMAccountDomain = DomainName;

            // NotDefined means "no type given", so m_SidUse keeps its current value.
            if (SidType != SecurityIdentifierTypeEnum.NotDefined)
                m_SidUse = SidType;

            // now see if we already have this guy in the cache

            CSecurityIdentifier cachedSID = m_SidCache?[m_szSidText] as CSecurityIdentifier;


            // When the cache is missing, the null-conditional read yields null and AddSidToCache
            // creates the cache. Otherwise the cached instance is resolved first and its domain,
            // name, type, translate flag and text are copied here. This instance is then marked
            // complete even when the cached lookup failed, so its getters never look up again.
            if (cachedSID == null)
                AddSidToCache(this);
            else {
                if (!cachedSID.m_bSidLookupComplete && (cachedSID.m_szComputerName == null ||
                                                        cachedSID.m_szComputerName.Trim().Length == 0))
                    cachedSID.m_szComputerName = ComputerName;

                // Building the display name runs the lookup as a side effect; the checks that
                // follow only retry while it keeps failing.
                if (!cachedSID.m_bSidLookupComplete) cachedSID.GetSAMAccountDisplayName();

                if (!cachedSID.m_bSidLookupComplete) cachedSID.LookupSidInformation();

                m_szSAMAccountDomain = cachedSID.m_szSAMAccountDomain;

                if (!cachedSID.m_bSidLookupComplete) cachedSID.LookupSidInformation();

                m_szSAMAccountName = cachedSID.m_szSAMAccountName;

                if (!cachedSID.m_bSidLookupComplete) cachedSID.LookupSidInformation();

                m_SidUse = cachedSID.m_SidUse;
                m_bTranslateBuiltinToMachineName = cachedSID.m_bTranslateBuiltinToMachineName;
                m_szSidText = cachedSID.m_szSidText;
                m_bSidLookupComplete = true;
            }
        }

        /// <summary>
        /// Releases the native copy early. The text and names stay, but BinarySid becomes null and
        /// IsValid returns false.
        /// </summary>
        internal unsafe void FreeSID() {
            if (m_pSid != null) {
                NativeMethods.API_LocalFree(m_pSid);
                m_pSid = null;
            }
        }

        internal unsafe bool IsValid() {
            if (m_pSid == null)
                return false;

            int result;

            if (0 == NativeMethods.API_IsValidSid(m_pSid))
                result = 0;
            else
                result = 1;

            return result != 0;
        }

        /// <summary>
        /// Builds the "S-1-authority-sub-..." form. The revision part is always written as 1.
        /// </summary>
        private unsafe string GetTextualSid(void* pSid) {
            if (0 == NativeMethods.API_IsValidSid(pSid)) return string.Empty;

            _SID_IDENTIFIER_AUTHORITY* pSia = NativeMethods.API_GetSidIdentifierAuthority(pSid);
            uint dwSubAuthorities = *NativeMethods.API_GetSidSubAuthorityCount(pSid);
            var sidBuffer = new StringBuilder();
            sidBuffer.Append("S-");

            sidBuffer.Append("1");
            sidBuffer.Append("-");

            // When the top two authority bytes are zero, the other four are read big-endian as one
            // decimal number. For example, bytes 00 00 00 00 00 05 give 5, so the text starts
            // "S-1-5".
            if (*(byte*) pSia == 0 && *((byte*) pSia + 1) == 0) {
                uint dwIdentifierAuthority = ((((((uint) *((byte*) pSia + 2) << 8) + *((byte*) pSia + 3)) << 8) +
                                               *((byte*) pSia + 4)) << 8) + *((byte*) pSia + 5);
                sidBuffer.Append(dwIdentifierAuthority.ToString());
            }
            else {
                // Otherwise all six bytes are appended as "0x" and two hex digits each, with no
                // separators.
                int cb = 0;
                sidBuffer.Append("0x");

                do {
                    byte b = *((byte*) pSia + cb);
                    sidBuffer.Append(b.ToString("x2"));
                    cb++;
                } while (cb <= 5);
            }

            uint dwSubAuthority;
            uint dwLoop = 0;

            // Each sub-authority is appended in order as "-" and a decimal number. Authority 5
            // with sub-authorities 32 and 544 gives "S-1-5-32-544", and zero sub-authorities add
            // nothing.
            if (dwLoop < dwSubAuthorities) {
                do {
                    sidBuffer.Append("-");
                    dwSubAuthority = *NativeMethods.API_GetSidSubAuthority(pSid, dwLoop);
                    sidBuffer.Append(dwSubAuthority.ToString());
                    dwLoop++;
                } while (dwLoop < dwSubAuthorities);
            }

            return sidBuffer.ToString();
        }

        /// <summary>
        ///     This function whll convert the binary sid to a long sid in text format
        /// </summary>
        private unsafe string GetTextualSid() {
            // This throws when no SID is held. An invalid buffer yields an empty string from the
            // overload instead.
            if (m_pSid == null)
                throw new Exception("Sid buffer has not been initialized.");

            return GetTextualSid(m_pSid);
        }

        /// <summary>
        /// The well-known group SIDs that CacheWellKnownSids adds, with the group each stands for.
        /// </summary>
        private static readonly Dictionary<string, WellKnownGroupTypeEnum> m_WellKnownSids =
            new Dictionary<string, WellKnownGroupTypeEnum> {
                {"S-1-1-0", WellKnownGroupTypeEnum.World},
                {"S-1-3-0", WellKnownGroupTypeEnum.CreatorOwner},
                {"S-1-3-1", WellKnownGroupTypeEnum.CreatorGroup},
                {"S-1-5-1", WellKnownGroupTypeEnum.Dialup},
                {"S-1-5-2", WellKnownGroupTypeEnum.Network},
                {"S-1-5-3", WellKnownGroupTypeEnum.Batch},
                {"S-1-5-4", WellKnownGroupTypeEnum.Interactive},
                {"S-1-5-6", WellKnownGroupTypeEnum.Service},
                {"S-1-5-7", WellKnownGroupTypeEnum.Anonymous},
                {"S-1-5-11", WellKnownGroupTypeEnum.AuthenticatedUser},
                {"S-1-5-13", WellKnownGroupTypeEnum.TerminalServer},
                {"S-1-5-14", WellKnownGroupTypeEnum.RemoteLogon},
                {"S-1-5-18", WellKnownGroupTypeEnum.LocalSystem},
                {"S-1-5-19", WellKnownGroupTypeEnum.LocalService},
                {"S-1-5-20", WellKnownGroupTypeEnum.NetworkService}
            };

        /// <summary>
        /// Builds the SID from its authority and sub-authorities and keeps a copy through Fill, on
        /// the local machine. A failure throws when bThrowExceptionOnFailure is nonzero and leaves
        /// the instance empty otherwise.
        /// </summary>
        private unsafe void AllocAndInitSid(_SID_IDENTIFIER_AUTHORITY* IdentifierAuthority, byte nSubAuthorityCount,
            uint dwSubAuthority0, uint dwSubAuthority1, uint dwSubAuthority2, uint dwSubAuthority3, uint dwSubAuthority4,
            uint dwSubAuthority5, uint dwSubAuthority6, uint dwSubAuthority7, int bThrowExceptionOnFailure) {
            m_bSidLookupComplete = false;
            m_bTranslateBuiltinToMachineName = false;

            void* pSid = null;
            // Memory from AllocateAndInitializeSid must be released with FreeSid. The instance
            // therefore keeps Fill's LocalAlloc copy, and the original is freed right after Fill.
            if (0 == NativeMethods.API_AllocateAndInitializeSid(IdentifierAuthority, nSubAuthorityCount, dwSubAuthority0,
                dwSubAuthority1, dwSubAuthority2, dwSubAuthority3, dwSubAuthority4, dwSubAuthority5, dwSubAuthority6,
                dwSubAuthority7, &pSid)) {
                if (bThrowExceptionOnFailure != 0)
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                return;
            }

            Fill(pSid, SecurityIdentifierTypeEnum.NotDefined, null, null);
            NativeMethods.API_FreeSid(pSid);
        }

        /// <summary>
        /// Resolves the SID on m_szComputerName to its account name, domain and type. Only a
        /// successful lookup marks it complete. After a failed one the type reads Unknown, unless
        /// it was already given, and the next read tries again.
        /// </summary>
        private unsafe void LookupSidInformation() {
            // The two character counts start at zero so that the first call fails and reports the
            // sizes it needs.
            uint cchName = 0;
            uint cchDomain = 0;
            _SID_NAME_USE eUse;

            // The first call only reports the buffer sizes, in characters.
            NativeMethods.API_LookupAccountSid(m_szComputerName, m_pSid, null, &cchName, null, &cchDomain, &eUse);
            // Each buffer gets one extra character for the terminating null, which new
            // string(char*) needs to find the end.
            char* pName = stackalloc char[(int) cchName + 1];
            char* pDomain = stackalloc char[(int) cchDomain + 1];

            if (!NativeMethods.API_LookupAccountSid(m_szComputerName, m_pSid, pName, &cchName, pDomain, &cchDomain,
                &eUse)) {
                // On failure the names are left as they were and m_bSidLookupComplete stays false,
                // so every getter that checks it tries the lookup again.
                if (m_SidUse == SecurityIdentifierTypeEnum.NotDefined)
                    m_SidUse = SecurityIdentifierTypeEnum.Unknown;

                return;
            }

            m_szSAMAccountName = new string(pName);
            m_szSAMAccountDomain = new string(pDomain);
            // The cast maps _SID_NAME_USE values straight onto SecurityIdentifierTypeEnum by
            // number.
            m_SidUse = (SecurityIdentifierTypeEnum) eUse;
            m_bSidLookupComplete = true;
        }

        /// <summary>
        /// A CUser for a user SID, and a CGroup for a group, alias or well-known group, with the
        /// names the lookup found; null for any other kind. Nothing more is read. An account
        /// whose domain is the SID's computer is local, and so is a builtin alias.
        /// </summary>
        private static object GetAccountObjectFromSid(CSecurityIdentifier Sid) {
            // Reading SidType runs the lookup when it is still pending, so the fields read below
            // hold its result.
            SecurityIdentifierTypeEnum eSidType = Sid.SidType;
            // Backslashes are removed and the name is cut at the first dot. For example,
            // "\\SRV01.corp.local" becomes "SRV01", which counts as local against the domain
            // "srv01". A null domain never counts as local.
            string szComputerName = (Sid.m_szComputerName ?? "").Replace(@"\", "");

            if (szComputerName.IndexOf(".") != -1)
                szComputerName = szComputerName.Substring(0, szComputerName.IndexOf("."));

            bool bLocal = szComputerName.Equals(Sid.m_szSAMAccountDomain, StringComparison.CurrentCultureIgnoreCase);

            switch (eSidType) {
                case SecurityIdentifierTypeEnum.User:
                    var user = new CUser();
                    user.ComputerName = Sid.m_szComputerName;
                    user.DomainName = Sid.m_szSAMAccountDomain;
                    user.UserName = Sid.m_szSAMAccountName;
                    user.UserType = bLocal ? UserTypeEnum.Local : UserTypeEnum.Domain;
                    return user;

                case SecurityIdentifierTypeEnum.Group:
                case SecurityIdentifierTypeEnum.Alias:
                case SecurityIdentifierTypeEnum.WellKnownGroup:
                    var group = new CGroup();
                    group.ComputerName = Sid.m_szComputerName;
                    group.DomainName = Sid.m_szSAMAccountDomain;
                    group.GroupName = Sid.m_szSAMAccountName;

                    if (eSidType == SecurityIdentifierTypeEnum.Group)
                        group.GroupType = GroupTypeEnum.Domain;
                    else if (eSidType == SecurityIdentifierTypeEnum.Alias)
                        group.GroupType = (bLocal || Sid.m_bIsBuiltinAccount) ? GroupTypeEnum.Local : GroupTypeEnum.DomainLocal;
                    else {
                        group.GroupType = GroupTypeEnum.WellKnown;
                        WellKnownGroupTypeEnum eWellKnownType;
                        // Only the fifteen texts in m_WellKnownSids get a WellKnownGroupType; any
                        // other well-known group keeps CGroup's default.
                        if (m_WellKnownSids.TryGetValue(Sid.m_szSidText, out eWellKnownType))
                            group.WellKnownGroupType = eWellKnownType;
                    }

                    return group;
            }

            return null;
        }

        /// <summary>
        /// Creates the cache when needed and adds each well-known group SID, built from its text,
        /// that it does not hold yet. Fill does the adding.
        /// </summary>
        private static unsafe void CacheWellKnownSids() {
            // A failed conversion throws Win32Exception, and any SIDs added earlier in the loop
            // stay cached.
            if (m_SidCache == null)
                m_SidCache = new HybridDictionary(1);

            foreach (string szSidText in m_WellKnownSids.Keys) {
                if (m_SidCache.Contains(szSidText))
                    continue;

                void* pSid = null;
                if (!NativeMethods.API_ConvertStringSidToSid(szSidText, &pSid))
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());

                // The new instance is not kept here, because Fill has already placed it in the
                // cache, since its text was missing. A null computer makes it resolve against the
                // local machine when it is looked up later.
                new CSecurityIdentifier((IntPtr) pSid, null);
                // ConvertStringSidToSid output is released with LocalFree; the cached instance has
                // its own copy.
                NativeMethods.API_LocalFree(pSid);
            }
        }

        /// <summary>
        /// Looks the account up on ComputerName and returns its SID, with the type and domain the
        /// lookup gave. Returns null when no such account exists or the lookup fails.
        /// </summary>
        public static unsafe CSecurityIdentifier GetSidFromAccountName(string AccountName, string ComputerName) {
            uint cbSid = 0;
            uint cchDomain = 0;
            _SID_NAME_USE eUse;

            // The first call reports the SID size in bytes and the domain size in characters.
            NativeMethods.API_LookupAccountName(ComputerName, AccountName, null, &cbSid, null, &cchDomain, &eUse);
            // A zero size after the sizing call means no SID was reported, so nothing is allocated
            // and null is returned.
            if (cbSid == 0)
                return null;

            void* pSid = NativeMethods.API_LocalAlloc(0x40u, cbSid);
            char* pDomain = stackalloc char[(int) cchDomain + 1];
            CSecurityIdentifier result = null;

            if (NativeMethods.API_LookupAccountName(ComputerName, AccountName, pSid, &cbSid, pDomain, &cchDomain, &eUse)) {
                result = new CSecurityIdentifier();
                // Fill records the type and domain the lookup gave and keeps its own copy. If the
                // SID text is already cached, the cached names and type replace these values
                // instead.
                result.Fill(pSid, (SecurityIdentifierTypeEnum) eUse, ComputerName, new string(pDomain));
            }

            // The buffer is freed whether or not the lookup succeeded, because Fill, when it ran,
            // has already copied it.
            NativeMethods.API_LocalFree(pSid);
            return result;
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing) {
            // If this instance is the cache's entry for its text, the cache still holds it after
            // disposal, without a binary SID.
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
