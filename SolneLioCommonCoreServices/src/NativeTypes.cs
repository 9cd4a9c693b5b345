using System.Runtime.InteropServices;

// The Windows structures, enums and handle types that NativeMethods' signatures name. The library
// reads its native records through fixed 32-bit offsets, so the records that hold pointers are
// laid out as on 32-bit Windows, with each pointer kept as a 4-byte int.

/// <summary>ACL header (8 bytes); the ACEs follow it.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _ACL
{
    public byte AclRevision;
    public byte Sbz1;
    public ushort AclSize;
    public ushort AceCount;
    public ushort Sbz2;
}

/// <summary>Type, flags, the size of the whole ACE, and the mask; the SID starts at SidStart, offset 8.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _ACCESS_ALLOWED_ACE
{
    public byte AceType;
    public byte AceFlags;
    public ushort AceSize;
    public uint Mask;
    public uint SidStart;
}

/// <summary>Same layout as _ACCESS_ALLOWED_ACE.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _ACCESS_DENIED_ACE
{
    public byte AceType;
    public byte AceFlags;
    public ushort AceSize;
    public uint Mask;
    public uint SidStart;
}

/// <summary>The six big-endian bytes of a SID's top-level authority (5 is NT AUTHORITY).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _SID_IDENTIFIER_AUTHORITY
{
    public fixed byte Value[6];
}

/// <summary>Lengths are in bytes; Buffer need not end in a null.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _LSA_UNICODE_STRING
{
    public ushort Length;
    public ushort MaximumLength;
    public char* Buffer;
}

/// <summary>SERVICE_STATUS (28 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _SERVICE_STATUS
{
    public uint dwServiceType;
    public uint dwCurrentState;
    public uint dwControlsAccepted;
    public uint dwWin32ExitCode;
    public uint dwServiceSpecificExitCode;
    public uint dwCheckPoint;
    public uint dwWaitHint;
}

/// <summary>ENUM_SERVICE_STATUSW in its 32-bit layout (36 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _ENUM_SERVICE_STATUSW
{
    public int lpServiceName;
    public int lpDisplayName;
    public _SERVICE_STATUS ServiceStatus;
}

/// <summary>QUERY_SERVICE_CONFIGW in its 32-bit layout (36 bytes); the strings follow it in the same buffer.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _QUERY_SERVICE_CONFIGW
{
    public uint dwServiceType;
    public uint dwStartType;
    public uint dwErrorControl;
    public int lpBinaryPathName;
    public int lpLoadOrderGroup;
    public uint dwTagId;
    public int lpDependencies;
    public int lpServiceStartName;
    public int lpDisplayName;
}

/// <summary>NETRESOURCEW in its 32-bit layout (32 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _NETRESOURCEW
{
    public uint dwScope;
    public uint dwType;
    public uint dwDisplayType;
    public uint dwUsage;
    public int lpLocalName;
    public int lpRemoteName;
    public int lpComment;
    public int lpProvider;
}

/// <summary>SECURITY_ATTRIBUTES in its 32-bit layout (12 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _SECURITY_ATTRIBUTES
{
    public uint nLength;
    public int lpSecurityDescriptor;
    public int bInheritHandle;
}

/// <summary>A 64-bit time in 100-nanosecond intervals since 1601, as two halves.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _FILETIME
{
    public uint dwLowDateTime;
    public uint dwHighDateTime;
}

/// <summary>WIN32_FIND_DATAW (592 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _WIN32_FIND_DATAW
{
    public uint dwFileAttributes;
    public _FILETIME ftCreationTime;
    public _FILETIME ftLastAccessTime;
    public _FILETIME ftLastWriteTime;
    public uint nFileSizeHigh;
    public uint nFileSizeLow;
    public uint dwReserved0;
    public uint dwReserved1;
    public fixed char cFileName[260];
    public fixed char cAlternateFileName[14];
}

/// <summary>A locally unique identifier (8 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _LUID
{
    public uint LowPart;
    public int HighPart;
}

/// <summary>TOKEN_PRIVILEGES with room for one privilege (16 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _TOKEN_PRIVILEGES
{
    public uint PrivilegeCount;
    public _LUID Luid;
    public uint Attributes;
}

/// <summary>Opaque service control manager or service handle.</summary>
internal struct SC_HANDLE__
{
}

/// <summary>Opaque window handle.</summary>
internal struct HWND__
{
}

/// <summary>Opaque module handle.</summary>
public struct HINSTANCE__
{
}

/// <summary>The account types LookupAccountSid and LookupAccountName report.</summary>
internal enum _SID_NAME_USE
{
    SidTypeUser = 1,
    SidTypeGroup = 2,
    SidTypeDomain = 3,
    SidTypeAlias = 4,
    SidTypeWellKnownGroup = 5,
    SidTypeDeletedAccount = 6,
    SidTypeInvalid = 7,
    SidTypeUnknown = 8,
    SidTypeComputer = 9,
    SidTypeLabel = 10,
}

/// <summary>The kinds of object GetNamedSecurityInfo and SetNamedSecurityInfo take.</summary>
internal enum _SE_OBJECT_TYPE
{
    SE_UNKNOWN_OBJECT_TYPE = 0,
    SE_FILE_OBJECT = 1,
    SE_SERVICE = 2,
    SE_PRINTER = 3,
    SE_REGISTRY_KEY = 4,
    SE_LMSHARE = 5,
    SE_KERNEL_OBJECT = 6,
    SE_WINDOW_OBJECT = 7,
    SE_DS_OBJECT = 8,
    SE_DS_OBJECT_ALL = 9,
    SE_PROVIDER_DEFINED_OBJECT = 10,
    SE_WMIGUID_OBJECT = 11,
    SE_REGISTRY_WOW64_32KEY = 12,
}

/// <summary>The name formats TranslateName converts between.</summary>
internal enum EXTENDED_NAME_FORMAT
{
    NameUnknown = 0,
    NameFullyQualifiedDN = 1,
    NameSamCompatible = 2,
    NameDisplay = 3,
    NameUniqueId = 6,
    NameCanonical = 7,
    NameUserPrincipal = 8,
    NameCanonicalEx = 9,
    NameServicePrincipal = 10,
    NameDnsDomain = 12,
}
