/*
 * Declares the Win32 entry points that the program calls from managed code, covering SIDs, ACLs,
 * security descriptors and tokens, the service control manager, network users, groups, shares and
 * servers, network connections, files, drives, printers and INI files. Every method is a bare
 * extern, and most take raw pointers, so callers run in unsafe code and own every buffer and
 * handle they pass or receive. The netapi32 functions return their status code directly and
 * allocate result buffers that go back through API_NetApiBufferFree. Memory from
 * GetNamedSecurityInfo and ConvertStringSidToSid goes back through API_LocalFree, and SIDs built
 * by AllocateAndInitializeSid go back through API_FreeSid.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// ExactSpelling is set on every import, so each EntryPoint must name the exact export, including
/// its W or A suffix; the runtime will not probe for other names. Where SetLastError is true, the
/// runtime saves the thread's last error right after the call, and Marshal.GetLastWin32Error reads
/// it. The netapi32 and mpr imports return their error code as the result, so they do not set it.
/// </summary>
internal static unsafe class NativeMethods
{
    /// <summary>
    /// TranslateNameW returns a one-byte BOOLEAN, so the return type is byte and success is any
    /// nonzero value. nSize is in characters and counts in both directions: the caller passes the
    /// capacity of lpTranslatedName, and the call writes back the length it used, or the length it
    /// needs when the buffer is too small.
    /// </summary>
    [DllImport("secur32.dll", EntryPoint = "TranslateNameW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern byte API_TranslateName([MarshalAs(UnmanagedType.LPWStr)] string lpAccountName, EXTENDED_NAME_FORMAT AccountNameFormat, EXTENDED_NAME_FORMAT DesiredNameFormat, char* lpTranslatedName, uint* nSize);

    /// <summary>
    /// dwStartingAceIndex 0xFFFFFFFF appends the ACEs at the end of the list. nAceListLength is the
    /// byte length of pAceList. The ACL must already have been sized by API_InitializeAcl with room
    /// for these bytes, or the call fails.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "AddAce", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_AddAce(_ACL* pAcl, uint dwAceRevision, uint dwStartingAceIndex, void* pAceList, uint nAceListLength);

    /// <summary>
    /// nAclLength is in bytes and must be a multiple of 4. It is 8 for the ACL header plus, for
    /// each ACE, the ACE size less 4 plus the SID length. For example, one ACCESS_ALLOWED_ACE (12
    /// bytes) for S-1-5-32-544 (a 16-byte SID) needs 8 + 12 - 4 + 16 = 32 bytes.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "InitializeAcl", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_InitializeAcl(_ACL* pAcl, uint nAclLength, uint dwAclRevision);

    /// <summary>
    /// Turns a DNS host name into its NetBIOS computer name. nSize follows the same capacity-in,
    /// length-out rule as API_GetComputerName, counting characters. LPTStr marshals as UTF-16 here
    /// because CharSet is Unicode.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "DnsHostnameToComputerNameW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_DnsHostnameToComputerName([MarshalAs(UnmanagedType.LPTStr)] string Hostname, char* ComputerName, uint* nSize);

    /// <summary>
    /// The function allocates *bufptr itself, and the caller releases it with API_NetApiBufferFree.
    /// A null servername queries the local computer. level picks the structure the buffer holds.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetUserModalsGet", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetUserModalsGet([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr);

    /// <summary>
    /// The enumerations in this file share one pattern. prefmaxlen 0xFFFFFFFF asks for every entry
    /// in one buffer. A smaller value can return ERROR_MORE_DATA (234), in which case the caller
    /// frees the buffer and calls again with the same resume handle until the result is 0.
    /// entriesread counts the entries in this buffer, while totalentries is only an estimate. A
    /// filter of 0 includes every account type.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetUserEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetUserEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, uint filter, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resume_handle);

    /// <summary>
    /// Lists the machine's local groups. It uses the buffer, resume-handle and ERROR_MORE_DATA
    /// rules described for API_NetUserEnum.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetLocalGroupEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetLocalGroupEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resumehandle);

    /// <summary>
    /// Callers size the buffer by calling first with a null pPrinterEnum and cbBuf 0. That call
    /// fails and sets pcbNeeded in bytes, and the caller then calls again with a buffer of that
    /// size. pcReturned counts the entries of structure level Level, and their string pointers
    /// point into the same buffer.
    /// </summary>
    [DllImport("winspool.drv", EntryPoint = "EnumPrintersW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_EnumPrinters(uint Flags, [MarshalAs(UnmanagedType.LPTStr)] string Name, uint Level, byte* pPrinterEnum, uint cbBuf, uint* pcbNeeded, uint* pcReturned);

    /// <summary>
    /// The buffer receives a list of root paths, each ending in a null and the whole list ending in
    /// an extra null, for example "C:\", null, "D:\", null, null. The result is the number of
    /// characters written, not counting the final null. If the buffer is too small, the result is
    /// the size needed including that null. Zero means failure.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetLogicalDriveStringsW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_GetLogicalDriveStrings(uint nBufferLength, char* lpBuffer);

    /// <summary>
    /// At level 0, the buffer holds one three-character entry per drive, such as "C:" plus its
    /// null, and is released with API_NetApiBufferFree.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetServerDiskEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetServerDiskEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resume_handle);

    /// <summary>
    /// Lists the shares of servername. A null servername means the local machine. This call follows
    /// the resume and ERROR_MORE_DATA pattern described for API_NetUserEnum.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetShareEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetShareEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resume_handle);

    /// <summary>
    /// Returns a single structure for level in an allocated buffer, which the caller releases with
    /// API_NetApiBufferFree. A nonzero result means no buffer was returned.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetServerGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetServerGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr);

    /// <summary>
    /// Returns the primary domain controller's name in an allocated buffer, which the caller frees
    /// with API_NetApiBufferFree. A null domainname means the primary domain of servername.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetGetDCName", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetGetDCName([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string domainname, byte** bufptr);

    /// <summary>
    /// Like API_NetServerGetInfo, but it returns workstation data for the chosen level, in a buffer
    /// freed with API_NetApiBufferFree.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetWkstaGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetWkstaGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr);

    /// <summary>
    /// *lpnSize must hold the capacity of lpBuffer in characters, including room for the null. On
    /// success it is set to the name length without the null. When the buffer is too small, the
    /// call fails with ERROR_BUFFER_OVERFLOW (111) and *lpnSize holds the size needed.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetComputerNameW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_GetComputerName(char* lpBuffer, uint* lpnSize);

    /// <summary>
    /// The ANSI form of CreateFile, so lpFileName is marshaled in the system code page. Failure
    /// returns INVALID_HANDLE_VALUE, which is -1 as a pointer rather than null. A handle it returns
    /// is closed with API_CloseHandle.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CreateFileA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void* API_CreateFileA([MarshalAs(UnmanagedType.LPStr)] string lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

    /// <summary>
    /// Returns DFS data for DfsEntryPath at the given level, in a buffer freed with
    /// API_NetApiBufferFree.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetDfsGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetDfsGetInfo([MarshalAs(UnmanagedType.LPWStr)] string DfsEntryPath, [MarshalAs(UnmanagedType.LPWStr)] string ServerName, [MarshalAs(UnmanagedType.LPWStr)] string ShareName, uint Level, byte** Buffer);

    /// <summary>
    /// Lists the domain's global groups, as opposed to the local groups of API_NetLocalGroupEnum.
    /// It follows the same buffer and resume rules.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetGroupEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetGroupEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resume_handle);

    /// <summary>
    /// servertype is a bitmask, and 0xFFFFFFFF selects every server type. A null domain means the
    /// primary domain. The resume handle and ERROR_MORE_DATA behave as they do in the other
    /// enumerations.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetServerEnum", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetServerEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint servertype, [MarshalAs(UnmanagedType.LPWStr)] string domain, uint* resume_handle);

    /// <summary>
    /// Returns false when the file is missing, read-only or in use, and the reason is then in the
    /// last error.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "DeleteFileW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_DeleteFile([MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

    /// <summary>
    /// Failure returns INVALID_HANDLE_VALUE (-1), not null. The returned handle drives the repeated
    /// calls to API_FindNextFile, and lpFindFileData already holds the first match.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "FindFirstFileW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_FindFirstFile([MarshalAs(UnmanagedType.LPTStr)] string lpFileName, _WIN32_FIND_DATAW* lpFindFileData);

    /// <summary>
    /// cchMax counts the terminating null, so pszOut must have a capacity of at least cchMax. For
    /// example, cchMax 20 leaves room for at most 19 characters of compacted path. dwFlags is
    /// reserved and passed as 0.
    /// </summary>
    [DllImport("shlwapi.dll", EntryPoint = "PathCompactPathExW", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern int API_PathCompactPathEx([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszOut, [MarshalAs(UnmanagedType.LPWStr)] string pszSrc, uint cchMax, uint dwFlags);

    /// <summary>
    /// Creates only the last path component, so the parent must already exist or the call fails
    /// with ERROR_PATH_NOT_FOUND. If the directory is already there, the call fails with
    /// ERROR_ALREADY_EXISTS (183). A null lpSecurityAttributes gives the default security.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CreateDirectoryW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_CreateDirectory([MarshalAs(UnmanagedType.LPTStr)] string lpFileName, _SECURITY_ATTRIBUTES* lpSecurityAttributes);

    /// <summary>
    /// The int result is a Win32 BOOL. Zero with last error ERROR_NO_MORE_FILES (18) marks a normal
    /// end of the listing rather than a fault.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "FindNextFileW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern int API_FindNextFile(void* hFindFile, _WIN32_FIND_DATAW* lpFindFileData);

    /// <summary>
    /// lpRootPathName needs a trailing backslash, as in "C:\". The result is 0 for unknown, 1 for
    /// no such root, 2 for removable, 3 for fixed, 4 for remote, 5 for CD-ROM and 6 for RAM disk.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetDriveTypeW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_GetDriveType([MarshalAs(UnmanagedType.LPTStr)] string lpRootPathName);

    /// <summary>
    /// Lists the members of a domain global group, and is paged like the other enumerations. Local
    /// groups go through API_NetLocalGroupGetMembers instead.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetGroupGetUsers", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetGroupGetUsers([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string groupname, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* ResumeHandle);

    /// <summary>
    /// Members of a local group can be users, global groups or well-known SIDs. level selects
    /// whether entries carry SIDs, names or both.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetLocalGroupGetMembers", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetLocalGroupGetMembers([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string localgroupname, uint level, byte** bufptr, uint prefmaxlen, uint* entriesread, uint* totalentries, uint* resumehandle);

    /// <summary>
    /// Reads one global group at the given level, in a buffer released with API_NetApiBufferFree.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetGroupGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetGroupGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string groupname, uint level, byte** bufptr);

    /// <summary>
    /// The local-group counterpart of API_NetGroupGetInfo, with the same buffer ownership.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetLocalGroupGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetLocalGroupGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string groupname, uint level, byte** bufptr);

    /// <summary>
    /// Closes kernel handles such as file, token and process handles. It is not used for service
    /// handles, which go through API_CloseServiceHandle.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_CloseHandle(void* hObject);

    /// <summary>
    /// ImpersonationLevel follows SECURITY_IMPERSONATION_LEVEL: 0 anonymous, 1 identification, 2
    /// impersonation, 3 delegation. The new token lands in *DuplicateTokenHandle and is closed with
    /// API_CloseHandle.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "DuplicateToken", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_DuplicateToken(IntPtr ExistingTokenHandle, int ImpersonationLevel, IntPtr* DuplicateTokenHandle);

    /// <summary>
    /// On success *phToken receives a primary token, which the caller must close with
    /// API_CloseHandle. dwLogonProvider 0 picks the default provider. The password crosses as a
    /// managed string that the marshaler copies to native memory for the call.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "LogonUserW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_LogonUser([MarshalAs(UnmanagedType.LPTStr)] string lpszUsername, [MarshalAs(UnmanagedType.LPTStr)] string lpszDomain, [MarshalAs(UnmanagedType.LPTStr)] string lpszPassword, uint dwLogonType, uint dwLogonProvider, IntPtr* phToken);

    /// <summary>
    /// dwFlags 1 (CONNECT_UPDATE_PROFILE) also removes the persistent mapping. fForce true
    /// disconnects even while files are open on the connection. The result is the error code, and 0
    /// means success.
    /// </summary>
    [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2W", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_WNetCancelConnection2([MarshalAs(UnmanagedType.LPTStr)] string lpName, uint dwFlags, [MarshalAs(UnmanagedType.Bool)] bool fForce);

    /// <summary>
    /// hwndOwner may be null when no dialog is shown. A null lpPassword or lpUserName falls back to
    /// the current defaults. The result is 0 on success, or an error code otherwise.
    /// </summary>
    [DllImport("mpr.dll", EntryPoint = "WNetAddConnection3W", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_WNetAddConnection3(HWND__* hwndOwner, _NETRESOURCEW* lpNetResource, [MarshalAs(UnmanagedType.LPTStr)] string lpPassword, [MarshalAs(UnmanagedType.LPTStr)] string lpUserName, uint dwFlags);

    /// <summary>
    /// A null result means the allocation failed. uFlags 0x40 (GMEM_ZEROINIT) zeroes the block.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_GlobalAlloc(uint uFlags, uint dwBytes);

    /// <summary>
    /// lpNetResource is IntPtr.Zero to start at the network root. On success *lphEnum receives the
    /// enumeration handle, and the result is 0.
    /// </summary>
    [DllImport("mpr.dll", EntryPoint = "WNetOpenEnumW", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_WNetOpenEnum(uint dwScope, uint dwType, uint dwUsage, IntPtr lpNetResource, void** lphEnum);

    /// <summary>
    /// A true result does not mean every privilege was set. The caller must also check that the
    /// last error is not ERROR_NOT_ALL_ASSIGNED (1300). The token needs TOKEN_ADJUST_PRIVILEGES
    /// (0x20) access, plus TOKEN_QUERY (0x8) when PreviousState is requested.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "AdjustTokenPrivileges", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_AdjustTokenPrivileges(void* TokenHandle, [MarshalAs(UnmanagedType.Bool)] bool DisableAllPrivileges, _TOKEN_PRIVILEGES* NewState, uint BufferLength, _TOKEN_PRIVILEGES* PreviousState, uint* ReturnLength);

    /// <summary>
    /// Maps a privilege name such as "SeBackupPrivilege" to the LUID that _TOKEN_PRIVILEGES needs.
    /// A null lpSystemName means the local system. The LUID is local to that system, so it is
    /// looked up there, not stored.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "LookupPrivilegeValueW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_LookupPrivilegeValue([MarshalAs(UnmanagedType.LPTStr)] string lpSystemName, [MarshalAs(UnmanagedType.LPTStr)] string lpName, _LUID* lpLuid);

    /// <summary>
    /// *TokenHandle receives the token, which the caller closes with API_CloseHandle. DesiredAccess
    /// must include every right that later calls, such as API_AdjustTokenPrivileges, will need.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_OpenProcessToken(void* ProcessHandle, uint DesiredAccess, void** TokenHandle);

    /// <summary>
    /// The descriptor must be in absolute form. It stores the pSacl pointer itself, not a copy, so
    /// the ACL must stay allocated for as long as the descriptor is used.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorSacl", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_SetSecurityDescriptorSacl(void* pSecurityDescriptor, [MarshalAs(UnmanagedType.Bool)] bool bSaclPresent, _ACL* pSacl, [MarshalAs(UnmanagedType.Bool)] bool bSaclDefaulted);

    /// <summary>
    /// bDaclPresent true with a null pDacl sets a NULL DACL, which grants everyone full access.
    /// bDaclPresent false leaves no DACL at all. As with the SACL, only the pointer is stored.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorDacl", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_SetSecurityDescriptorDacl(void* pSecurityDescriptor, [MarshalAs(UnmanagedType.Bool)] bool bDaclPresent, _ACL* pDacl, [MarshalAs(UnmanagedType.Bool)] bool bDaclDefaulted);

    /// <summary>
    /// Stores the pGroup pointer in the absolute descriptor, so the SID must outlive the
    /// descriptor.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorGroup", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_SetSecurityDescriptorGroup(void* pSecurityDescriptor, void* pGroup, [MarshalAs(UnmanagedType.Bool)] bool bGroupDefaulted);

    /// <summary>
    /// Stores the owner SID pointer, with the same lifetime rule as the group.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorOwner", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_SetSecurityDescriptorOwner(void* pSecurityDescriptor, void* pOwner, [MarshalAs(UnmanagedType.Bool)] bool bOwnerDefaulted);

    /// <summary>
    /// dwRevision must be 1 (SECURITY_DESCRIPTOR_REVISION). pSecurityDescriptor must point to at
    /// least SECURITY_DESCRIPTOR_MIN_LENGTH bytes. The descriptor starts with no owner, group, DACL
    /// or SACL, and the setters above fill it in.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "InitializeSecurityDescriptor", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_InitializeSecurityDescriptor(void* pSecurityDescriptor, uint dwRevision);

    /// <summary>
    /// SecurityInformation flags choose which parts are applied: 1 owner, 2 group, 4 DACL, 8 SACL.
    /// Parts that are not flagged may be passed as null. The result is the error code, and 0 means
    /// success.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "SetNamedSecurityInfoW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_SetNamedSecurityInfo([MarshalAs(UnmanagedType.LPTStr)] string lpObjectName, _SE_OBJECT_TYPE ObjectType, uint SecurityInformation, void* psidOwner, void* psidGroup, _ACL* pDacl, _ACL* pSacl);

    [DllImport("advapi32.dll", EntryPoint = "SetFileSecurityW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_SetFileSecurity([MarshalAs(UnmanagedType.LPTStr)] string lpFileName, uint SecurityInformation, void* pSecurityDescriptor);

    /// <summary>
    /// The owner, group and ACL pointers that come back point into *ppSecurityDescriptor. After
    /// freeing that block with API_LocalFree, none of them may be used.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetNamedSecurityInfoW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_GetNamedSecurityInfo([MarshalAs(UnmanagedType.LPTStr)] string lpObjectName, _SE_OBJECT_TYPE ObjectType, uint RequestedInformation, void** ppsidOwner, void** ppsidGroup, _ACL** ppDacl, _ACL** ppSacl, void** ppSecurityDescriptor);

    /// <summary>
    /// Uses the same two-call sizing as API_GetFileSecurity. The returned descriptor is
    /// self-relative.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetKernelObjectSecurity", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_GetKernelObjectSecurity(void* Handle, uint RequestedInformation, void* pSecurityDescriptor, uint nLength, uint* lpnLengthNeeded);

    /// <summary>
    /// The Unicode CreateFile. It returns INVALID_HANDLE_VALUE (-1) on failure, and its handles are
    /// closed with API_CloseHandle.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CreateFileW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_CreateFile([MarshalAs(UnmanagedType.LPTStr)] string lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

    /// <summary>
    /// Callers size the buffer first: a call with nLength 0 fails with ERROR_INSUFFICIENT_BUFFER
    /// (122) and sets *lpnLengthNeeded in bytes. The caller then allocates that many bytes, for
    /// example with API_LocalAlloc, and calls again.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetFileSecurityW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_GetFileSecurity([MarshalAs(UnmanagedType.LPTStr)] string lpFileName, uint RequestedInformation, void* pSecurityDescriptor, uint nLength, uint* lpnLengthNeeded);

    /// <summary>
    /// cchName and cchReferencedDomainName are character counts that include the null. When either
    /// buffer is too small, the call fails with error 122 and sets both counts to the sizes needed.
    /// ERROR_NONE_MAPPED (1332) means the SID has no account name.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "LookupAccountSidW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_LookupAccountSid([MarshalAs(UnmanagedType.LPTStr)] string lpSystemName, void* lpSid, char* lpName, uint* cchName, char* lpReferencedDomainName, uint* cchReferencedDomainName, _SID_NAME_USE* peUse);

    /// <summary>
    /// cbSid is in bytes, but cchReferencedDomainName is in characters. Both follow the two-call
    /// pattern of API_LookupAccountSid, and *peUse tells what kind of account matched.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "LookupAccountNameW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_LookupAccountName([MarshalAs(UnmanagedType.LPTStr)] string lpSystemName, [MarshalAs(UnmanagedType.LPTStr)] string lpAccountName, void* Sid, uint* cbSid, char* ReferencedDomainName, uint* cchReferencedDomainName, _SID_NAME_USE* peUse);

    /// <summary>
    /// Only the first nSubAuthorityCount subauthorities are used, at most 8. For example, authority
    /// {0,0,0,0,0,5} with count 2 and values 32 and 544 builds S-1-5-32-544. A nonzero result means
    /// success, and the SID is freed with API_FreeSid.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "AllocateAndInitializeSid", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern int API_AllocateAndInitializeSid(_SID_IDENTIFIER_AUTHORITY* pIdentifierAuthority, byte nSubAuthorityCount, uint dwSubAuthority0, uint dwSubAuthority1, uint dwSubAuthority2, uint dwSubAuthority3, uint dwSubAuthority4, uint dwSubAuthority5, uint dwSubAuthority6, uint dwSubAuthority7, void** pSid);

    /// <summary>
    /// Parses a string such as "S-1-5-32-544" into a newly allocated SID, which the caller releases
    /// with API_LocalFree and not with API_FreeSid.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "ConvertStringSidToSidW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_ConvertStringSidToSid([MarshalAs(UnmanagedType.LPTStr)] string StringSid, void** Sid);

    /// <summary>
    /// Only marks the service for deletion. It is removed once it has stopped and every open handle
    /// to it is closed. The handle needs DELETE (0x10000) access.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "DeleteService", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern int API_DeleteService(SC_HANDLE__* hService);

    /// <summary>
    /// dwInfoLevel picks what lpInfo points to: 1 for a description structure, 2 for failure
    /// actions.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig2W", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_ChangeServiceConfig2(SC_HANDLE__* hService, uint dwInfoLevel, void* lpInfo);

    /// <summary>
    /// Releases a lock that API_LockServiceDatabase returned.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "UnlockServiceDatabase", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern int API_UnlockServiceDatabase(void* ScLock);

    /// <summary>
    /// 0xFFFFFFFF (SERVICE_NO_CHANGE) leaves a numeric setting unchanged, and a null string leaves
    /// a text setting unchanged. lpDependencies is a list of names separated by nulls and ended by
    /// an extra null. The marshaler appends only one null, so the managed string must end with its
    /// own "\0".
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfigW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_ChangeServiceConfig(SC_HANDLE__* hService, uint dwServiceType, uint dwStartType, uint dwErrorControl, [MarshalAs(UnmanagedType.LPTStr)] string lpBinaryPathName, [MarshalAs(UnmanagedType.LPTStr)] string lpLoadOrderGroup, uint* lpdwTagId, [MarshalAs(UnmanagedType.LPTStr)] string lpDependencies, [MarshalAs(UnmanagedType.LPTStr)] string lpServiceStartName, [MarshalAs(UnmanagedType.LPTStr)] string lpPassword, [MarshalAs(UnmanagedType.LPTStr)] string lpDisplayName);

    /// <summary>
    /// A null result means the lock failed. The manager handle needs SC_MANAGER_LOCK (0x8) access.
    /// Each lock must be returned through API_UnlockServiceDatabase.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "LockServiceDatabase", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_LockServiceDatabase(SC_HANDLE__* hSCManager);

    /// <summary>
    /// dwControl 1 stops the service, 2 pauses it, 3 continues it and 4 asks it to report its
    /// status. On success lpServiceStatus holds the status the service last reported.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "ControlService", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_ControlService(SC_HANDLE__* hService, uint dwControl, _SERVICE_STATUS* lpServiceStatus);

    /// <summary>
    /// Pass 0 and null when the service takes no start arguments.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "StartServiceW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_StartService(SC_HANDLE__* hService, uint dwNumServiceArgs, char** lpServiceArgVectors);

    /// <summary>
    /// dwServiceState 1 selects active services, 2 inactive and 3 both. Sizing follows the two-call
    /// pattern. The entries' string pointers point into the same buffer, so it must stay allocated
    /// while they are read.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "EnumDependentServicesW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_EnumDependentServices(SC_HANDLE__* hService, uint dwServiceState, _ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, uint* pcbBytesNeeded, uint* lpServicesReturned);

    /// <summary>
    /// Sizing follows the two-call pattern, with pcbBytesNeeded in bytes. Strings in the returned
    /// structure point into lpBuffer.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig2W", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_QueryServiceConfig2(SC_HANDLE__* hService, uint dwInfoLevel, byte* lpBuffer, uint cbBufSize, uint* pcbBytesNeeded);

    /// <summary>
    /// Fills lpServiceStatus with the service's current state. The handle needs
    /// SERVICE_QUERY_STATUS (0x4) access.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "QueryServiceStatus", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_QueryServiceStatus(SC_HANDLE__* hService, _SERVICE_STATUS* lpServiceStatus);

    /// <summary>
    /// When the buffer is too small, *lpcchBuffer is set to the length needed without the null. The
    /// caller must therefore allocate one more character, for example 21 when 20 comes back.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetServiceDisplayNameW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_GetServiceDisplayName(SC_HANDLE__* hSCManager, [MarshalAs(UnmanagedType.LPTStr)] string lpServiceName, char* lpDisplayName, uint* lpcchBuffer);

    /// <summary>
    /// The buffer holds the fixed structure followed by its strings, so cbBufSize is taken from the
    /// first sizing call, not from sizeof.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfigW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_QueryServiceConfig(SC_HANDLE__* hService, _QUERY_SERVICE_CONFIGW* lpServiceConfig, uint cbBufSize, uint* pcbBytesNeeded);

    /// <summary>
    /// A null result means failure. The handle it returns is closed with API_CloseServiceHandle.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "OpenServiceW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern SC_HANDLE__* API_OpenService(SC_HANDLE__* hSCManager, [MarshalAs(UnmanagedType.LPTStr)] string lpServiceName, uint dwDesiredAccess);

    /// <summary>
    /// A null lpMachineName means the local machine, and a null lpDatabaseName means the active
    /// database. A null result means failure.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern SC_HANDLE__* API_OpenSCManager([MarshalAs(UnmanagedType.LPTStr)] string lpMachineName, [MarshalAs(UnmanagedType.LPTStr)] string lpDatabaseName, uint dwDesiredAccess);

    /// <summary>
    /// *lpResumeHandle starts at 0. A false result with ERROR_MORE_DATA (234) means the buffer
    /// filled and another call continues from the updated handle.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "EnumServicesStatusW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_EnumServicesStatus(SC_HANDLE__* hSCManager, uint dwServiceType, uint dwServiceState, _ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, uint* pcbBytesNeeded, uint* lpServicesReturned, uint* lpResumeHandle);

    /// <summary>
    /// Closes both manager and service handles. Service handles are best closed before the manager
    /// handle they came from.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_CloseServiceHandle(SC_HANDLE__* hSCObject);

    /// <summary>
    /// buf is owned by the caller and is not freed with API_NetApiBufferFree. When the result is
    /// ERROR_INVALID_PARAMETER (87), *parm_err gives the index of the field that was rejected.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetUserSetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetUserSetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, uint level, byte* buf, uint* parm_err);

    /// <summary>
    /// Returns the user record for level in a buffer, which the caller frees with
    /// API_NetApiBufferFree.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetUserGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetUserGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, uint level, byte** bufptr);

    /// <summary>
    /// The buffer receives key=value lines, each ending in a null, and the list ends with an extra
    /// null. If nSize is too small, the result is nSize - 2, so 98 for a 100-character buffer
    /// signals truncation.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSectionW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_GetPrivateProfileSection([MarshalAs(UnmanagedType.LPTStr)] string lpAppName, char* lpReturnedString, uint nSize, [MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

    /// <summary>
    /// A missing key copies lpDefault. When the buffer is too small, the result is nSize - 1. A
    /// null lpKeyName returns every key name in the section as a list ending in a double null.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint API_GetPrivateProfileString([MarshalAs(UnmanagedType.LPTStr)] string lpAppName, [MarshalAs(UnmanagedType.LPTStr)] string lpKeyName, [MarshalAs(UnmanagedType.LPTStr)] string lpDefault, char* lpReturnedString, uint nSize, [MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

    /// <summary>
    /// A null lpString deletes the key, and a null lpKeyName deletes the whole section. A new file
    /// or section is created when needed.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_WritePrivateProfileString([MarshalAs(UnmanagedType.LPTStr)] string lpAppName, [MarshalAs(UnmanagedType.LPTStr)] string lpKeyName, [MarshalAs(UnmanagedType.LPTStr)] string lpString, [MarshalAs(UnmanagedType.LPTStr)] string lpFileName);

    /// <summary>
    /// Releases a buffer that a netapi32 function returned. A null buffer is accepted.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetApiBufferFree", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetApiBufferFree(void* Buffer);

    /// <summary>
    /// Like NetGetDCName, but any controller of the domain will do, not only the primary one. The
    /// name carries a leading "\\".
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetGetAnyDCName", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetGetAnyDCName([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string domainname, byte** bufptr);

    /// <summary>
    /// Level 2 (SHARE_INFO_2) needs administrator rights on the server; NERR_NetNameNotFound means
    /// no such share.
    /// </summary>
    [DllImport("netapi32.dll", EntryPoint = "NetShareGetInfo", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_NetShareGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string netname, uint level, byte** bufptr);

    /// <summary>
    /// uFlags 0x40 (LMEM_ZEROINIT) zeroes the block. A null return means the allocation failed.
    /// The block is released with LocalFree.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "LocalAlloc", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_LocalAlloc(uint uFlags, uint uBytes);

    /// <summary>
    /// Returns null on success, and the same pointer back on failure.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "LocalFree", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern void* API_LocalFree(void* hMem);

    /// <summary>
    /// nDestinationSidLength is the size of the destination buffer in bytes; it must be at least
    /// GetLengthSid of the source.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "CopySid", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool API_CopySid(uint nDestinationSidLength, void* pDestinationSid, void* pSourceSid);

    /// <summary>
    /// The length in bytes, 8 plus 4 for each subauthority. The result is undefined for a SID that
    /// is not valid, so test it with IsValidSid first.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetLengthSid", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_GetLengthSid(void* pSid);

    /// <summary>
    /// Returns nonzero when the revision and the subauthority count are in range. It sets no last
    /// error.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "IsValidSid", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern int API_IsValidSid(void* pSid);

    /// <summary>
    /// The result points into the SID itself, at offset 2, and stays valid only as long as the SID.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetSidIdentifierAuthority", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern _SID_IDENTIFIER_AUTHORITY* API_GetSidIdentifierAuthority(void* pSid);

    /// <summary>
    /// The result points at the count byte inside the SID, at offset 1.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetSidSubAuthorityCount", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern byte* API_GetSidSubAuthorityCount(void* pSid);

    /// <summary>
    /// The result points at subauthority nSubAuthority inside the SID, at offset 8 + 4 *
    /// nSubAuthority. The index is not checked against the count.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "GetSidSubAuthority", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern uint* API_GetSidSubAuthority(void* pSid, uint nSubAuthority);

    /// <summary>
    /// Returns nonzero when the revision is 2 or 4 and the ACEs fit within AclSize. It sets no
    /// last error.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "IsValidAcl", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern int API_IsValidAcl(_ACL* pAcl);

    /// <summary>
    /// Milliseconds since the system started. It wraps to zero after about 49.7 days.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetTickCount", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern uint API_GetTickCount();

    /// <summary>
    /// A value of 0 gives up the rest of the thread's time slice without a timed wait.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "Sleep", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern void API_Sleep(uint dwMilliseconds);

    /// <summary>
    /// Frees a SID from AllocateAndInitializeSid. Returns null on success.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "FreeSid", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern void* API_FreeSid(void* pSid);
}
