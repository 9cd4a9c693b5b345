/*
 * Lists a Windows domain's computers, users and groups, either through NetApi32 calls reached via
 * NativeMethods or through LDAP searches of Active Directory. The constructor that takes a name
 * runs Refresh, which asks a domain controller for the domain's name, keeps a differing given name
 * as DnsDomainName, and stores the reported name that later queries use. GetComputers and the
 * three FromAD methods either fill and return a sorted list or, with Async true, raise
 * OnFoundObject for each item on the calling thread and then OnOperationComplete, returning an
 * empty list. Keys that collide in a sorted list get a new GUID appended.
 */
namespace SolneLio.Common.CoreServices
{
    using SolneLio.Common.CoreServices.ActiveDirectory;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.DirectoryServices;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class CDomain : IDisposable
    {
        protected string m_szDomainName;
        protected string m_szDnsDomainName;
        protected string m_szComment;
        protected string m_szNetworkName;
        protected bool m_bIgnoreMachineAccounts;
        protected ServerTypeEnum m_lServerTypeFilter;
        protected bool m_bAsyncFetch;
        /// <summary>
        /// Backing delegates for the two events. They are combined and removed under a lock on this
        /// instance by the event accessors below.
        /// </summary>
        private FoundObjectHandler m_OnFoundObject;
        private OperationCompleteHandler m_OnOperationComplete;

        /// <summary>
        /// Uses the parameterless constructor and an initializer, so Refresh is not run. No
        /// controller is contacted for the domain itself, and DnsDomainName stays unset.
        /// </summary>
        public static CDomain GetDomainFromComputerName(string ComputerName)
        {
            new CComputer(ComputerName);
            return new CDomain { m_szDomainName = CComputer.GetDomainNameForComputer(ComputerName) };
        }

        /// <summary>
        /// Init must come first because it resets m_szDomainName to empty. Refresh then replaces
        /// the given name with the one the controller reports, and throws when no controller is
        /// found.
        /// </summary>
        public CDomain(string DomainName)
        {
            this.Init();
            this.m_szDomainName = DomainName;
            this.Refresh();
        }

        /// <summary>
        /// DomainName starts empty after Init. No controller is contacted until a method that needs
        /// one is called.
        /// </summary>
        public CDomain()
        {
            this.Init();
        }

        private void Cleanup()
        {
        }

        public string DomainName
        {
            get => 
                this.m_szDomainName;
            set => 
                this.m_szDomainName = value;
        }

        public string DnsDomainName
        {
            get => 
                this.m_szDnsDomainName;
            set => 
                this.m_szDnsDomainName = value;
        }

        public string Comment
        {
            get => 
                this.m_szComment;
            set => 
                this.m_szComment = value;
        }

        public bool IgnoreMachineAccounts
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_bIgnoreMachineAccounts;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_bIgnoreMachineAccounts = value;
        }

        public ServerTypeEnum ServerTypeFilter
        {
            get => 
                this.m_lServerTypeFilter;
            set => 
                this.m_lServerTypeFilter = value;
        }

        public bool AsyncFetch
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_bAsyncFetch;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_bAsyncFetch = value;
        }

        public string NetworkName
        {
            get => 
                this.m_szNetworkName;
            set => 
                this.m_szNetworkName = value;
        }

        /// <summary>
        /// The Synchronized accessors lock on this instance, so two threads subscribing at once
        /// cannot lose a handler.
        /// </summary>
        public event FoundObjectHandler OnFoundObject
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => 
                this.m_OnFoundObject = (FoundObjectHandler) Delegate.Combine(this.m_OnFoundObject, value);
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => 
                this.m_OnFoundObject = (FoundObjectHandler) Delegate.Remove(this.m_OnFoundObject, value);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscribe on another
        /// thread cannot make it null between the check and the call. The ref flag passes through
        /// every subscriber in turn. The callers here start it at false and never read it back.
        /// </summary>
        [SpecialName]
        protected void raise_OnFoundObject(object value0, ref bool value1)
        {
            FoundObjectHandler handler = this.m_OnFoundObject;
            if (handler != null)
            {
                handler(value0, ref value1);
            }
        }

        public event OperationCompleteHandler OnOperationComplete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add => 
                this.m_OnOperationComplete = (OperationCompleteHandler) Delegate.Combine(this.m_OnOperationComplete, value);
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove => 
                this.m_OnOperationComplete = (OperationCompleteHandler) Delegate.Remove(this.m_OnOperationComplete, value);
        }

        /// <summary>
        /// Same local-copy pattern as raise_OnFoundObject. The Async branches below repeat this
        /// pattern inline instead of calling this method.
        /// </summary>
        [SpecialName]
        protected void raise_OnOperationComplete()
        {
            OperationCompleteHandler handler = this.m_OnOperationComplete;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Finds a controller of the domain and takes the domain's NetBIOS name from it. A name
        /// given in another form, the DNS name, is kept as DnsDomainName. Throws when no controller
        /// is found for the name.
        /// </summary>
        public void Refresh()
        {
            // Worked case: given "sales.local" and told "SALES" by the controller, the names
            // differ, so DnsDomainName becomes "sales.local" and DomainName becomes "SALES". Given
            // "sales", the names match ignoring case, so DnsDomainName keeps its earlier value.
            string domainName = this.GetAnyDC().DomainName;
            if (!domainName.Equals(this.m_szDomainName, StringComparison.OrdinalIgnoreCase))
            {
                this.m_szDnsDomainName = this.m_szDomainName;
            }
            this.m_szDomainName = domainName;
        }

        /// <summary>
        /// Passes ServerTypeEnum.All, so servers of every type are listed.
        /// </summary>
        public StringSortedList GetComputerNames() => 
            this.GetComputerNames(ServerTypeEnum.All);

        /// <summary>
        /// The names of the domain's computers of the given types, each stored under its own name.
        /// Throws a Win32Exception when the domain's computers cannot be listed.
        /// </summary>
        public unsafe StringSortedList GetComputerNames(ServerTypeEnum ServerType)
        {
            StringSortedList list = new StringSortedList();
            byte* buffer = null;
            uint entriesRead = 0;
            uint totalEntries = 0;
            // Level 100 returns just platform and name. Passing uint.MaxValue as the preferred
            // length asks the API to allocate room for all entries at once, so there is no resume
            // loop. The null server name makes the local computer carry out the call.
            uint result = NativeMethods.API_NetServerEnum(null, 100, &buffer, uint.MaxValue, &entriesRead, &totalEntries, (uint) ServerType, this.m_szDomainName, null);
            if (result != 0)
            {
                throw new Win32Exception((int) result);
            }
            for (uint i = 0; i < entriesRead; i++)
            {
                // SERVER_INFO_100 is 8 bytes, with the name pointer at offset 4.
                string name = Marshal.PtrToStringUni(new IntPtr(*((int*) ((buffer + (i * 8)) + 4))));
                // Uses indexer assignment rather than Add, so a name reported twice overwrites
                // itself instead of throwing.
                list[name] = name;
            }
            // The buffer is freed only after every name has been copied out, because each string
            // is read straight from it.
            if (buffer != null)
            {
                NativeMethods.API_NetApiBufferFree(buffer);
            }
            return list;
        }

        /// <summary>
        /// The domain's computers of the given types, each filled from its SERVER_INFO_101 record
        /// (name, platform, version, type and comment). Async does not start a thread: it follows
        /// the rules of GetComputersFromAD. Throws a Win32Exception when the domain's computers
        /// cannot be listed.
        /// </summary>
        public unsafe CComputer.CComputerSortedList GetComputers(ServerTypeEnum ServerType, [MarshalAs(UnmanagedType.U1)] bool Async)
        {
            CComputer.CComputerSortedList list = new CComputer.CComputerSortedList();
            byte* buffer = null;
            uint entriesRead = 0;
            uint totalEntries = 0;
            // 0x65 is level 101, the record layout that CComputer.Fill reads below.
            uint result = NativeMethods.API_NetServerEnum(null, 0x65, &buffer, uint.MaxValue, &entriesRead, &totalEntries, (uint) ServerType, this.m_szDomainName, null);
            if (result != 0)
            {
                throw new Win32Exception((int) result);
            }
            for (uint i = 0; i < entriesRead; i++)
            {
                // SERVER_INFO_101 records are 24 bytes long.
                CComputer computer = new CComputer();
                // Record i starts i * 24 bytes into the buffer. For example, i = 2 starts at byte
                // 48.
                computer.Fill(buffer + (i * 0x18), 0x65);
                // Every computer is tagged with this domain's name rather than with anything taken
                // from the record.
                computer.DomainName = this.m_szDomainName;
                // In async mode each computer goes only to subscribers, so the returned list stays
                // empty.
                if (Async)
                {
                    bool handled = false;
                    this.raise_OnFoundObject(computer, ref handled);
                }
                else
                {
                    this.AddComputerToSortedList(list, computer);
                }
            }
            if (buffer != null)
            {
                NativeMethods.API_NetApiBufferFree(buffer);
            }
            // Completion is signalled only after every record has been passed on and the buffer
            // freed. If the enumeration throws, neither event fires.
            if (Async)
            {
                OperationCompleteHandler handler = this.m_OnOperationComplete;
                if (handler != null)
                {
                    handler();
                }
            }
            return list;
        }

        /// <summary>
        /// The primary controller's name, with its leading "\\", or null when none is found.
        /// </summary>
        public unsafe string GetPDCName(string DomainName)
        {
            byte* buffer = null;
            // TakeDCName both reads and frees the buffer, so nothing is freed here.
            return TakeDCName(NativeMethods.API_NetGetDCName(null, DomainName, &buffer), buffer);
        }

        /// <summary>
        /// The name of any controller of the domain, with its leading "\\", or null when none is
        /// found.
        /// </summary>
        public unsafe string GetAnyDCName(string DomainName)
        {
            byte* buffer = null;
            return TakeDCName(NativeMethods.API_NetGetAnyDCName(null, DomainName, &buffer), buffer);
        }

        /// <summary>
        /// The name a NetGetDCName-like call returned in buffer, which it frees, or null when
        /// result is an error.
        /// </summary>
        private static unsafe string TakeDCName(uint result, byte* buffer)
        {
            // On an error result the buffer is neither read nor freed.
            if (result != 0)
            {
                return null;
            }
            string name = Marshal.PtrToStringUni((IntPtr) buffer);
            // PtrToStringUni has already copied the characters into a managed string, so the
            // native buffer can go.
            NativeMethods.API_NetApiBufferFree(buffer);
            return name;
        }

        /// <summary>
        /// Searches Active Directory for every computer object and matches each one against the
        /// domain's controllers by NetBIOS name. The PDC is marked DomainController, other
        /// controllers DomainBackupController, and every other computer NotDefined. Async follows
        /// the same rules as GetComputers.
        /// </summary>
        public CComputer.CComputerSortedList GetComputersFromAD([MarshalAs(UnmanagedType.U1)] bool Async)
        {
            // Each controller that is matched is removed from this list, so later computers are
            // compared only against controllers not yet found.
            List<CADDomainControllerInfo> domainControllers = new CADDomain(this.m_szDomainName).GetDomainControllers();
            CComputer.CComputerSortedList list = new CComputer.CComputerSortedList();
            using DirectoryEntry searchRoot = new DirectoryEntry("LDAP://" + this.m_szDomainName);
            using DirectorySearcher searcher = new DirectorySearcher(searchRoot, "(&(objectCategory=computer)(objectClass=computer))", new string[0], SearchScope.Subtree) {
                CacheResults = false,
                PageSize = 0x3e8
            };
            using SearchResultCollection results = searcher.FindAll();
            // The searcher above loads no extra properties and uses pages of 1000. Paging makes
            // FindAll return every match instead of stopping at the server's size limit. The three
            // using declarations keep the entry, searcher and results alive until the method
            // returns.
            IEnumerator enumerator = results.GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    SearchResult current = (SearchResult) enumerator.Current;
                    // The cn attribute serves as the name, and a result without cn throws here.
                    // The comparison with NetBiosName is case-sensitive, so a difference in case
                    // leaves the computer NotDefined.
                    string computerName = current.Properties["cn"][0].ToString();
                    ServerTypeEnum serverType = ServerTypeEnum.NotDefined;
                    using (List<CADDomainControllerInfo>.Enumerator controllerEnumerator = domainControllers.GetEnumerator())
                    {
                        while (true)
                        {
                            if (!controllerEnumerator.MoveNext())
                            {
                                break;
                            }
                            CADDomainControllerInfo controller = controllerEnumerator.Current;
                            if (computerName.Equals(controller.NetBiosName))
                            {
                                if (controller.IsPDC)
                                {
                                    serverType = ServerTypeEnum.DomainController;
                                }
                                else
                                {
                                    serverType = ServerTypeEnum.DomainBackupController;
                                }
                                // The break right after Remove means the enumerator is never
                                // advanced after the list changes, which List<T> would reject.
                                domainControllers.Remove(controller);
                                break;
                            }
                        }
                    }
                    CComputer computer = new CComputer(current, serverType);
                    computer.DomainName = this.m_szDomainName;
                    if (Async)
                    {
                        bool handled = false;
                        this.raise_OnFoundObject(computer, ref handled);
                    }
                    else
                    {
                        this.AddComputerToSortedList(list, computer);
                    }
                }
            }
            // Completion fires only after the whole result set has been walked.
            if (Async)
            {
                OperationCompleteHandler handler = this.m_OnOperationComplete;
                if (handler != null)
                {
                    handler();
                }
            }
            return list;
        }

        /// <summary>
        /// Returns DC.GetUsers with the filter passed as its numeric value. This path raises
        /// neither event of this class.
        /// </summary>
        public CUser.CUserSortedList GetFilteredUserAccounts(CComputer DC, AccountFilterEnum accountFilter, ServerTypeEnum ServerTypeFilter, [MarshalAs(UnmanagedType.U1)] bool Async)
        {
            return DC.GetUsers((uint) accountFilter);
        }

        public CComputer GetPDC()
        {
            CComputer computer;
            string pDCName = this.GetPDCName(this.m_szDomainName);
            if ((pDCName != null) && (pDCName.Length > 0))
            {
                // Controller names come back as \\NAME. Dropping the first two characters gives
                // the plain name, so \\DC01 becomes DC01.
                if (pDCName.StartsWith(@"\"))
                {
                    pDCName = pDCName.Remove(0, 2);
                }
                (computer = new CComputer(pDCName)).Refresh();
            }
            else
            {
                // Also reached when the lookup itself failed, because GetPDCName returns null on
                // any error.
                throw new Exception("No PDC for this Domain!!!");
            }
            return computer;
        }

        /// <summary>
        /// Same steps as GetPDC, but any controller will do. Refresh, GetUsers and GetGroups all go
        /// through here, so a missing controller reaches them as this exception.
        /// </summary>
        public CComputer GetAnyDC()
        {
            CComputer computer;
            string anyDCName = this.GetAnyDCName(this.m_szDomainName);
            if ((anyDCName != null) && (anyDCName.Length > 0))
            {
                if (anyDCName.StartsWith(@"\"))
                {
                    anyDCName = anyDCName.Remove(0, 2);
                }
                (computer = new CComputer(anyDCName)).Refresh();
            }
            else
            {
                throw new Exception("No DC for this Domain!!!");
            }
            return computer;
        }

        /// <summary>
        /// Reads normal accounts only. When no controller is found, GetAnyDC throws, so the caller
        /// gets an exception rather than null.
        /// </summary>
        public CUser.CUserSortedList GetUsers()
        {
            CComputer anyDC = this.GetAnyDC();
            return anyDC?.GetUsers((uint) AccountFilterEnum.NormalAccount);
        }

        public CUser.CUserSortedList GetUsersFromDC(CComputer DC) => 
            DC.GetUsers((uint) AccountFilterEnum.NormalAccount);

        /// <summary>
        /// Loads the listed attributes for every user object of category person in the domain. Each
        /// result becomes a CUser paired with a controller name from GetAnyDCName, and that name is
        /// null when no controller is found.
        /// </summary>
        public CUser.CUserSortedList GetUsersFromAD([MarshalAs(UnmanagedType.U1)] bool Async)
        {
            CUser user;
            List<string> propertiesToLoad = new List<string>();
            foreach (object propertyName in new object[] { 
                "AdsPath", "name", "sAMAccountType", "sAMAccountName", "description", "manager", "objectSid", "distinguishedName", "userPrincipalName", "accountExpires", 
                "department", "homeDirectory", "homeDrive", "lastLogon", "lastLogoff", "logonCount", "logonHours", "lockoutTime", "mail", "title", 
                "profilePath", "pwdLastSet", "scriptPath", "userWorkstations", "userAccountControl", "ms-DS-User-Account-Control-Computed", "msDS-User-Account-Control-Computed"
             })
            {
                propertiesToLoad.Add((string) propertyName);
            }
            CUser.CUserSortedList list = new CUser.CUserSortedList();
            using DirectoryEntry searchRoot = new DirectoryEntry("LDAP://" + this.m_szDomainName);
            using DirectorySearcher searcher = new DirectorySearcher(searchRoot, "(&(objectClass=user)(objectCategory=person))", propertiesToLoad.ToArray(), SearchScope.Subtree) {
                CacheResults = false,
                PageSize = 0x3e8
            };
            using SearchResultCollection all = searcher.FindAll();
            // Looked up once for the whole search, not once per user, and passed on unchanged with
            // its leading backslashes.
            string anyDCName = this.GetAnyDCName(this.m_szDomainName);
            IEnumerator enumerator = all.GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    SearchResult current = (SearchResult) enumerator.Current;
                    user = new CUser(current, anyDCName);
                    user.DomainName = this.m_szDomainName;
                    if (Async)
                    {
                        bool handled = false;
                        this.raise_OnFoundObject(user, ref handled);
                    }
                    else
                    {
                        // When a user name is already present, the user is kept under a
                        // GUID-suffixed key.
                        this.AddUserToSortedList(list, user);
                    }
                }
            }
            if (Async)
            {
                OperationCompleteHandler handler = this.m_OnOperationComplete;
                if (handler != null)
                {
                    handler();
                }
            }
            return list;
        }

        /// <summary>
        /// Uses whichever controller answers first. GetAnyDC throws when there is none.
        /// </summary>
        public CGroup.CGroupSortedList GetGroups()
        {
            CComputer anyDC = this.GetAnyDC();
            return ((anyDC != null) ? this.GetGroupsFromDC(anyDC) : null);
        }

        /// <summary>
        /// The domain's groups as the controller keeps them: its global groups (Domain), then its
        /// local groups (DomainLocal), each tied to the controller and this domain. Throws a
        /// Win32Exception when the controller cannot be enumerated.
        /// </summary>
        public unsafe CGroup.CGroupSortedList GetGroupsFromDC(CComputer DC)
        {
            CGroup.CGroupSortedList list = new CGroup.CGroupSortedList();
            // Pass 0 reads global groups with NetGroupEnum and pass 1 reads local groups with
            // NetLocalGroupEnum. Both feed one list, so a local group sharing a global group's
            // name ends up under a GUID-suffixed key.
            for (int pass = 0; pass < 2; pass++)
            {
                bool local = pass == 1;
                // The resume handle restarts at zero for each pass and carries over between pages
                // of one pass, telling the API where the previous page stopped.
                uint resume = 0;
                uint result;
                do
                {
                    // Reset on every page, because each call returns a new buffer that is freed at
                    // the end of the loop body.
                    byte* buffer = null;
                    uint entriesRead = 0;
                    uint totalEntries = 0;
                    result = local
                        ? NativeMethods.API_NetLocalGroupEnum(DC.ComputerName, 1, &buffer, uint.MaxValue, &entriesRead, &totalEntries, &resume)
                        : NativeMethods.API_NetGroupEnum(DC.ComputerName, 1, &buffer, uint.MaxValue, &entriesRead, &totalEntries, &resume);
                    // 0xEA (ERROR_MORE_DATA) means more pages follow.
                    if ((result != 0) && (result != 0xea))
                    {
                        throw new Win32Exception((int) result);
                    }
                    for (uint i = 0; i < entriesRead; i++)
                    {
                        CGroup group = new CGroup();
                        // Level-1 records are read 8 bytes apart, so record i = 2 starts at byte
                        // 16.
                        group.Fill(buffer + (i * 8), 1, local, local);
                        group.ComputerName = DC.ComputerName;
                        group.DomainName = this.m_szDomainName;
                        this.AddGroupToSortedList(list, group);
                    }
                    // Freed on every page, including ERROR_MORE_DATA pages, before the next call
                    // allocates its own buffer.
                    if (buffer != null)
                    {
                        NativeMethods.API_NetApiBufferFree(buffer);
                    }
                }
                while (result == 0xea);
            }
            return list;
        }

        /// <summary>
        /// Same pattern as GetUsersFromAD, over every object of category group. Each CGroup is
        /// paired with the controller name from GetAnyDCName, which is null when no controller is
        /// found.
        /// </summary>
        public CGroup.CGroupSortedList GetGroupsFromAD([MarshalAs(UnmanagedType.U1)] bool Async)
        {
            CGroup group;
            List<string> propertiesToLoad = new List<string>();
            foreach (object propertyName in new object[] { "AdsPath", "name", "sAMAccountType", "sAMAccountName", "groupType", "primaryGroupToken", "description", "displayName", "objectSid" })
            {
                propertiesToLoad.Add((string) propertyName);
            }
            CGroup.CGroupSortedList list = new CGroup.CGroupSortedList();
            using DirectoryEntry searchRoot = new DirectoryEntry("LDAP://" + this.m_szDomainName);
            // Looked up once, before the search, and shared by every group.
            string anyDCName = this.GetAnyDCName(this.m_szDomainName);
            using DirectorySearcher searcher = new DirectorySearcher(searchRoot, "(objectCategory=group)", propertiesToLoad.ToArray(), SearchScope.Subtree) {
                CacheResults = false,
                PageSize = 0x3e8
            };
            using SearchResultCollection results = searcher.FindAll();
            IEnumerator enumerator = results.GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    SearchResult current = (SearchResult) enumerator.Current;
                    group = new CGroup(current, anyDCName);
                    group.DomainName = this.m_szDomainName;
                    if (Async)
                    {
                        bool handled = false;
                        this.raise_OnFoundObject(group, ref handled);
                    }
                    else
                    {
                        this.AddGroupToSortedList(list, group);
                    }
                }
            }
            if (Async)
            {
                OperationCompleteHandler handler = this.m_OnOperationComplete;
                if (handler != null)
                {
                    handler();
                }
            }
            return list;
        }

        /// <summary>
        /// Ends with IgnoreMachineAccounts true, ServerTypeFilter All, AsyncFetch off, and the
        /// names and comment empty rather than null. DnsDomainName is not touched, so it stays
        /// null.
        /// </summary>
        internal void Init()
        {
            this.m_bIgnoreMachineAccounts = false;
            this.m_lServerTypeFilter = ServerTypeEnum.All;
            this.m_szDomainName = "";
            this.m_szComment = "";
            this.m_szNetworkName = "";
            this.m_bIgnoreMachineAccounts = true;
            this.m_bAsyncFetch = false;
        }

        /// <summary>
        /// Reads lpRemoteName (byte 20) as the domain name and lpComment (byte 24) as the comment,
        /// using the 32-bit NETRESOURCEW layout. The network name comes from the caller.
        /// </summary>
        internal unsafe void Fill(_NETRESOURCEW* pNR, string pNetworkName)
        {
            this.m_szDomainName = Marshal.PtrToStringUni(new IntPtr(*((int*) (((byte*) pNR) + 20))));
            this.m_szComment = Marshal.PtrToStringUni(new IntPtr(*((int*) (((byte*) pNR) + 0x18))));
            this.m_szNetworkName = pNetworkName;
        }

        /// <summary>
        /// Reads the default and configuration naming contexts from rootDSE, then finds the
        /// crossRef under CN=Partitions whose ncName is the domain's naming context and returns its
        /// nETBIOSName. When that attribute is null or empty, the name given is returned. If no
        /// crossRef matches, FindOne returns null and reading its Path throws.
        /// </summary>
        internal string GetNetBiosDomainName(string domainName)
        {
            DirectorySearcher searcher;
            using DirectoryEntry entry = new DirectoryEntry("LDAP://" + domainName + "/rootDSE");
            string defaultNamingContext = (string) entry.Properties["defaultNamingContext"].Value;
            string configurationNamingContext = (string) entry.Properties["configurationNamingContext"].Value;
            using DirectoryEntry searchRoot = new DirectoryEntry("LDAP://CN=Partitions," + configurationNamingContext);
            string filter = "(&(objectCategory=crossRef)(ncName=" + defaultNamingContext + "))";
            (searcher = new DirectorySearcher(searchRoot, filter)).PageSize = 100;
            searcher.CacheResults = false;
            using DirectoryEntry crossRef = new DirectoryEntry(searcher.FindOne().Path);
            string netBiosName = (string) crossRef.Properties["nETBIOSName"].Value;
            return (!string.IsNullOrEmpty(netBiosName) ? netBiosName : domainName);
        }

        /// <summary>
        /// SortedList.Add throws on a duplicate key. The computer is then added under its name
        /// followed by a new GUID, so a second PC1 is stored as PC1 plus 36 GUID characters. Any
        /// other failure is rethrown. A null name still ends in an exception, because ContainsKey
        /// also rejects null.
        /// </summary>
        internal void AddComputerToSortedList(CComputer.CComputerSortedList slComputer, CComputer oComputer)
        {
            try
            {
                slComputer.Add(oComputer.ComputerName, oComputer);
            }
            catch (Exception exception)
            {
                if (slComputer.ContainsKey(oComputer.ComputerName))
                {
                    slComputer.Add(oComputer.ComputerName + Guid.NewGuid().ToString(), oComputer);
                }
                else
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same duplicate handling as AddComputerToSortedList, keyed by UserName.
        /// </summary>
        internal void AddUserToSortedList(CUser.CUserSortedList slUser, CUser oUser)
        {
            try
            {
                slUser.Add(oUser.UserName, oUser);
            }
            catch (Exception exception)
            {
                if (slUser.ContainsKey(oUser.UserName))
                {
                    slUser.Add(oUser.UserName + Guid.NewGuid().ToString(), oUser);
                }
                else
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Same duplicate handling as AddComputerToSortedList, keyed by GroupName.
        /// </summary>
        internal void AddGroupToSortedList(CGroup.CGroupSortedList slGroup, CGroup oGroup)
        {
            try
            {
                slGroup.Add(oGroup.GroupName, oGroup);
            }
            catch (Exception exception)
            {
                if (slGroup.ContainsKey(oGroup.GroupName))
                {
                    slGroup.Add(oGroup.GroupName + Guid.NewGuid().ToString(), oGroup);
                }
                else
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Cleanup runs only when disposing is true.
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
        public class CDomainList : List<CDomain>
        {
        }

        /// <summary>
        /// Keyed by string. Nothing in this class fills it.
        /// </summary>
        [DefaultMember("Item")]
        public class CDomainSortedList : SortedList<string, CDomain>
        {
        }
    }
}
