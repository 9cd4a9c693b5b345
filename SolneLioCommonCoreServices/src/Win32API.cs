/// <summary>
/// The Windows SDK constants that the library's enums are built from, under their SDK names and
/// with their SDK values. They are uint because several do not fit an int (GENERIC_READ,
/// STYPE_SPECIAL, SV_TYPE_DOMAIN_ENUM, SV_TYPE_ALL, RESOURCETYPE_UNKNOWN).
/// ERROR_FILE_NOT_FOUND is the one int, since it is handed to Win32Exception.
/// </summary>
internal static class Win32API
{
    public const int ERROR_FILE_NOT_FOUND = 2;

    // ACE header flags
    public const uint OBJECT_INHERIT_ACE = 0x1;
    /// <summary>
    /// The ACE header flags are bits and may be combined: 0x3 makes an ACE inherited by both files
    /// and subfolders.
    /// </summary>
    public const uint CONTAINER_INHERIT_ACE = 0x2;
    public const uint NO_PROPAGATE_INHERIT_ACE = 0x4;
    /// <summary>
    /// An inherit-only ACE does not apply to the object that holds it, only to the children that
    /// inherit it.
    /// </summary>
    public const uint INHERIT_ONLY_ACE = 0x8;
    public const uint INHERITED_ACE = 0x10;
    /// <summary>
    /// These two flags appear on audit ACEs in a SACL and choose whether successful, failed or both
    /// kinds of access are logged.
    /// </summary>
    public const uint SUCCESSFUL_ACCESS_ACE_FLAG = 0x40;
    public const uint FAILED_ACCESS_ACE_FLAG = 0x80;

    // ACE types
    public const uint ACCESS_ALLOWED_ACE_TYPE = 0;
    /// <summary>
    /// The ACE types are plain codes from the first byte of the ACE header, so compare them by
    /// equality.
    /// </summary>
    public const uint ACCESS_DENIED_ACE_TYPE = 1;
    public const uint SYSTEM_AUDIT_ACE_TYPE = 2;
    public const uint SYSTEM_ALARM_ACE_TYPE = 3;
    /// <summary>
    /// The object types 5 to 8 carry object GUIDs after the mask, so their SID does not start at
    /// offset 8 as in _ACCESS_ALLOWED_ACE.
    /// </summary>
    public const uint ACCESS_ALLOWED_OBJECT_ACE_TYPE = 5;
    public const uint ACCESS_DENIED_OBJECT_ACE_TYPE = 6;
    public const uint SYSTEM_AUDIT_OBJECT_ACE_TYPE = 7;
    public const uint SYSTEM_ALARM_OBJECT_ACE_TYPE = 8;
    public const uint ACCESS_ALLOWED_CALLBACK_ACE_TYPE = 9;
    public const uint ACCESS_DENIED_CALLBACK_ACE_TYPE = 10;
    public const uint SYSTEM_AUDIT_CALLBACK_ACE_TYPE = 13;
    public const uint SYSTEM_ALARM_CALLBACK_ACE_TYPE = 14;
    public const uint SYSTEM_AUDIT_CALLBACK_OBJECT_ACE_TYPE = 15;
    public const uint SYSTEM_ALARM_CALLBACK_OBJECT_ACE_TYPE = 16;

    // SetErrorMode flags
    public const uint SEM_FAILCRITICALERRORS = 0x1;
    /// <summary>
    /// SetErrorMode takes these as bits OR'd together, for example 0x8001 to suppress both
    /// critical-error and open-file boxes.
    /// </summary>
    public const uint SEM_NOGPFAULTERRORBOX = 0x2;
    public const uint SEM_NOALIGNMENTFAULTEXCEPT = 0x4;
    public const uint SEM_NOOPENFILEERRORBOX = 0x8000;

    // Standard access rights
    public const uint DELETE = 0x10000;
    /// <summary>
    /// DELETE, READ_CONTROL, WRITE_DAC and WRITE_OWNER together make 0xF0000, the standard part of
    /// FILE_ALL_ACCESS, SERVICE_ALL_ACCESS and SC_MANAGER_ALL_ACCESS below.
    /// </summary>
    public const uint READ_CONTROL = 0x20000;
    public const uint WRITE_DAC = 0x40000;
    public const uint WRITE_OWNER = 0x80000;
    /// <summary>
    /// SYNCHRONIZE is not part of 0xF0000; FILE_ALL_ACCESS includes it and the service masks do
    /// not.
    /// </summary>
    public const uint SYNCHRONIZE = 0x100000;

    // Generic access rights
    public const uint GENERIC_READ = 0x80000000;
    /// <summary>
    /// The generic rights are the top four bits of an access mask; the system maps each to the
    /// specific rights of the object's type.
    /// </summary>
    public const uint GENERIC_WRITE = 0x40000000;
    public const uint GENERIC_EXECUTE = 0x20000000;
    public const uint GENERIC_ALL = 0x10000000;

    // CreateFile share modes
    public const uint FILE_SHARE_READ = 0x1;
    /// <summary>
    /// Share modes are bits, so 0x3 lets others both read and write the open file.
    /// </summary>
    public const uint FILE_SHARE_WRITE = 0x2;

    // CreateFile creation disposition
    public const uint OPEN_EXISTING = 3;

    // DFS storage and volume states
    public const uint DFS_STORAGE_STATE_OFFLINE = 0x1;
    /// <summary>
    /// The storage states are bits and can be set together, such as online and active giving 0x6.
    /// </summary>
    public const uint DFS_STORAGE_STATE_ONLINE = 0x2;
    public const uint DFS_STORAGE_STATE_ACTIVE = 0x4;
    public const uint DFS_VOLUME_FLAVOR_STANDALONE = 0x100;
    public const uint DFS_VOLUME_FLAVOR_AD_BLOB = 0x200;
    /// <summary>
    /// The volume states are plain codes 1 to 4, not bits.
    /// </summary>
    public const uint DFS_VOLUME_STATE_OK = 1;
    public const uint DFS_VOLUME_STATE_INCONSISTENT = 2;
    public const uint DFS_VOLUME_STATE_OFFLINE = 3;
    public const uint DFS_VOLUME_STATE_ONLINE = 4;

    // GetDriveType results
    public const uint DRIVE_UNKNOWN = 0;
    /// <summary>
    /// GetDriveType returns one of these codes; 1 means the root path given was not valid.
    /// </summary>
    public const uint DRIVE_NO_ROOT_DIR = 1;
    public const uint DRIVE_REMOVABLE = 2;
    public const uint DRIVE_FIXED = 3;
    public const uint DRIVE_REMOTE = 4;
    public const uint DRIVE_CDROM = 5;
    public const uint DRIVE_RAMDISK = 6;

    // File and directory access rights
    public const uint FILE_READ_DATA = 0x1;
    /// <summary>
    /// Several file rights share a bit and differ only in whether the object is a file or a
    /// directory: 0x1 reads a file's data or lists a directory.
    /// </summary>
    public const uint FILE_LIST_DIRECTORY = 0x1;
    public const uint FILE_WRITE_DATA = 0x2;
    public const uint FILE_ADD_FILE = 0x2;
    public const uint FILE_APPEND_DATA = 0x4;
    public const uint FILE_ADD_SUBDIRECTORY = 0x4;
    public const uint FILE_READ_EA = 0x8;
    public const uint FILE_WRITE_EA = 0x10;
    public const uint FILE_EXECUTE = 0x20;
    public const uint FILE_TRAVERSE = 0x20;
    public const uint FILE_DELETE_CHILD = 0x40;
    public const uint FILE_READ_ATTRIBUTES = 0x80;
    public const uint FILE_WRITE_ATTRIBUTES = 0x100;
    /// <summary>
    /// 0x1F01FF is 0xF0000 for the standard rights, plus SYNCHRONIZE 0x100000, plus 0x1FF for the
    /// nine file rights from 0x1 to 0x100.
    /// </summary>
    public const uint FILE_ALL_ACCESS = 0x1F01FF;

    // File system flags
    public const uint FILE_CASE_SENSITIVE_SEARCH = 0x1;
    /// <summary>
    /// GetVolumeInformation reports these as bits of one flags value, so test each with AND.
    /// </summary>
    public const uint FILE_CASE_PRESERVED_NAMES = 0x2;
    public const uint FILE_UNICODE_ON_DISK = 0x4;
    public const uint FILE_PERSISTENT_ACLS = 0x8;
    public const uint FILE_FILE_COMPRESSION = 0x10;
    public const uint FILE_VOLUME_QUOTAS = 0x20;
    public const uint FILE_SUPPORTS_REPARSE_POINTS = 0x80;
    public const uint FILE_VOLUME_IS_COMPRESSED = 0x8000;
    public const uint FILE_SUPPORTS_OBJECT_IDS = 0x10000;
    public const uint FILE_SUPPORTS_ENCRYPTION = 0x20000;
    public const uint FILE_NAMED_STREAMS = 0x40000;
    public const uint FILE_READ_ONLY_VOLUME = 0x80000;

    // Audit event options
    public const uint POLICY_AUDIT_EVENT_UNCHANGED = 0;
    /// <summary>
    /// Audit options are bits: success and failure together (3) audit both outcomes, NONE (4)
    /// clears auditing, and UNCHANGED (0) leaves the setting as it is.
    /// </summary>
    public const uint POLICY_AUDIT_EVENT_SUCCESS = 1;
    public const uint POLICY_AUDIT_EVENT_FAILURE = 2;
    public const uint POLICY_AUDIT_EVENT_NONE = 4;

    // Printer attributes
    public const uint PRINTER_ATTRIBUTE_QUEUED = 0x1;
    /// <summary>
    /// Printer attributes are bits; a shared local printer has both 0x8 and 0x40 set.
    /// </summary>
    public const uint PRINTER_ATTRIBUTE_DIRECT = 0x2;
    public const uint PRINTER_ATTRIBUTE_DEFAULT = 0x4;
    public const uint PRINTER_ATTRIBUTE_SHARED = 0x8;
    public const uint PRINTER_ATTRIBUTE_NETWORK = 0x10;
    public const uint PRINTER_ATTRIBUTE_HIDDEN = 0x20;
    public const uint PRINTER_ATTRIBUTE_LOCAL = 0x40;
    public const uint PRINTER_ATTRIBUTE_ENABLE_DEVQ = 0x80;
    public const uint PRINTER_ATTRIBUTE_KEEPPRINTEDJOBS = 0x100;
    public const uint PRINTER_ATTRIBUTE_DO_COMPLETE_FIRST = 0x200;
    public const uint PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x400;
    public const uint PRINTER_ATTRIBUTE_ENABLE_BIDI = 0x800;
    public const uint PRINTER_ATTRIBUTE_RAW_ONLY = 0x1000;
    public const uint PRINTER_ATTRIBUTE_PUBLISHED = 0x2000;
    public const uint PRINTER_ATTRIBUTE_FAX = 0x4000;
    public const uint PRINTER_ATTRIBUTE_TS = 0x8000;

    // Printer and job control
    public const uint PRINTER_CONTROL_PAUSE = 1;
    /// <summary>
    /// The printer and job control values are plain command codes, not bits, passed one at a time.
    /// </summary>
    public const uint PRINTER_CONTROL_RESUME = 2;
    public const uint PRINTER_CONTROL_PURGE = 3;
    public const uint PRINTER_CONTROL_SET_STATUS = 4;
    public const uint JOB_CONTROL_PAUSE = 1;
    public const uint JOB_CONTROL_RESUME = 2;
    public const uint JOB_CONTROL_CANCEL = 3;
    public const uint JOB_CONTROL_RESTART = 4;
    public const uint JOB_CONTROL_DELETE = 5;
    public const uint JOB_CONTROL_SENT_TO_PRINTER = 6;
    public const uint JOB_CONTROL_LAST_PAGE_EJECTED = 7;

    // Print job status
    public const uint JOB_STATUS_PAUSED = 0x1;
    /// <summary>
    /// Job status values are bits, so a job can be paused and in error at once (0x3).
    /// </summary>
    public const uint JOB_STATUS_ERROR = 0x2;
    public const uint JOB_STATUS_DELETING = 0x4;
    public const uint JOB_STATUS_SPOOLING = 0x8;
    public const uint JOB_STATUS_PRINTING = 0x10;
    public const uint JOB_STATUS_OFFLINE = 0x20;
    public const uint JOB_STATUS_PAPEROUT = 0x40;
    public const uint JOB_STATUS_PRINTED = 0x80;
    public const uint JOB_STATUS_DELETED = 0x100;
    public const uint JOB_STATUS_BLOCKED_DEVQ = 0x200;
    public const uint JOB_STATUS_USER_INTERVENTION = 0x400;
    public const uint JOB_STATUS_RESTART = 0x800;
    public const uint JOB_STATUS_COMPLETE = 0x1000;

    // Printer status
    public const uint PRINTER_STATUS_PAUSED = 0x1;
    /// <summary>
    /// Printer status values are bits, each a single bit from 0x1 to 0x1000000.
    /// </summary>
    public const uint PRINTER_STATUS_ERROR = 0x2;
    public const uint PRINTER_STATUS_PENDING_DELETION = 0x4;
    public const uint PRINTER_STATUS_PAPER_JAM = 0x8;
    public const uint PRINTER_STATUS_PAPER_OUT = 0x10;
    public const uint PRINTER_STATUS_MANUAL_FEED = 0x20;
    public const uint PRINTER_STATUS_PAPER_PROBLEM = 0x40;
    public const uint PRINTER_STATUS_OFFLINE = 0x80;
    public const uint PRINTER_STATUS_IO_ACTIVE = 0x100;
    public const uint PRINTER_STATUS_BUSY = 0x200;
    public const uint PRINTER_STATUS_PRINTING = 0x400;
    public const uint PRINTER_STATUS_OUTPUT_BIN_FULL = 0x800;
    public const uint PRINTER_STATUS_NOT_AVAILABLE = 0x1000;
    public const uint PRINTER_STATUS_WAITING = 0x2000;
    public const uint PRINTER_STATUS_PROCESSING = 0x4000;
    public const uint PRINTER_STATUS_INITIALIZING = 0x8000;
    public const uint PRINTER_STATUS_WARMING_UP = 0x10000;
    public const uint PRINTER_STATUS_TONER_LOW = 0x20000;
    public const uint PRINTER_STATUS_NO_TONER = 0x40000;
    public const uint PRINTER_STATUS_PAGE_PUNT = 0x80000;
    public const uint PRINTER_STATUS_USER_INTERVENTION = 0x100000;
    public const uint PRINTER_STATUS_OUT_OF_MEMORY = 0x200000;
    public const uint PRINTER_STATUS_DOOR_OPEN = 0x400000;
    public const uint PRINTER_STATUS_SERVER_UNKNOWN = 0x800000;
    public const uint PRINTER_STATUS_POWER_SAVE = 0x1000000;

    // Network resource types
    public const uint RESOURCETYPE_ANY = 0;
    /// <summary>
    /// RESOURCETYPE_DISK and RESOURCETYPE_PRINT are single bits; ANY (0) asks for both kinds.
    /// </summary>
    public const uint RESOURCETYPE_DISK = 1;
    public const uint RESOURCETYPE_PRINT = 2;
    public const uint RESOURCETYPE_RESERVED = 8;
    /// <summary>
    /// All 32 bits are set, so test it by equality; ANDing a type with it would match any nonzero
    /// type.
    /// </summary>
    public const uint RESOURCETYPE_UNKNOWN = 0xFFFFFFFF;

    // Security descriptor control bits
    public const uint SE_OWNER_DEFAULTED = 0x1;
    /// <summary>
    /// Control bits fill the 16-bit control word that CSecurityDescriptor.Refresh reads at offset 2
    /// of the descriptor.
    /// </summary>
    public const uint SE_GROUP_DEFAULTED = 0x2;
    public const uint SE_DACL_PRESENT = 0x4;
    public const uint SE_DACL_DEFAULTED = 0x8;
    public const uint SE_SACL_PRESENT = 0x10;
    public const uint SE_SACL_DEFAULTED = 0x20;
    public const uint SE_DACL_AUTO_INHERIT_REQ = 0x100;
    public const uint SE_SACL_AUTO_INHERIT_REQ = 0x200;
    public const uint SE_DACL_AUTO_INHERITED = 0x400;
    public const uint SE_SACL_AUTO_INHERITED = 0x800;
    /// <summary>
    /// The protected bits block inheritance from the parent for the DACL or the SACL.
    /// </summary>
    public const uint SE_DACL_PROTECTED = 0x1000;
    public const uint SE_SACL_PROTECTED = 0x2000;
    public const uint SE_RM_CONTROL_VALID = 0x4000;
    /// <summary>
    /// A self-relative descriptor holds offsets instead of pointers, so it is one block;
    /// GetNamedSecurityInfo returns this form, which Refresh frees with a single LocalFree.
    /// </summary>
    public const uint SE_SELF_RELATIVE = 0x8000;

    // Security information
    public const uint OWNER_SECURITY_INFORMATION = 0x1;
    /// <summary>
    /// These bits select the parts of a descriptor to read; owner and DACL together are 0x5, and
    /// the SACL (0x8) needs audit rights on the caller.
    /// </summary>
    public const uint GROUP_SECURITY_INFORMATION = 0x2;
    public const uint DACL_SECURITY_INFORMATION = 0x4;
    public const uint SACL_SECURITY_INFORMATION = 0x8;

    // Server types
    public const uint SV_TYPE_WORKSTATION = 0x1;
    /// <summary>
    /// Server types are bits in one mask, so a domain controller running SQL Server reports at
    /// least 0xE.
    /// </summary>
    public const uint SV_TYPE_SERVER = 0x2;
    public const uint SV_TYPE_SQLSERVER = 0x4;
    public const uint SV_TYPE_DOMAIN_CTRL = 0x8;
    public const uint SV_TYPE_TIME_SOURCE = 0x20;
    public const uint SV_TYPE_AFP = 0x40;
    public const uint SV_TYPE_NOVELL = 0x80;
    public const uint SV_TYPE_DOMAIN_MEMBER = 0x100;
    public const uint SV_TYPE_PRINTQ_SERVER = 0x200;
    public const uint SV_TYPE_DIALIN_SERVER = 0x400;
    public const uint SV_TYPE_XENIX_SERVER = 0x800;
    /// <summary>
    /// XENIX and UNIX name the same bit, so a test for either one matches both.
    /// </summary>
    public const uint SV_TYPE_SERVER_UNIX = 0x800;
    public const uint SV_TYPE_NT = 0x1000;
    public const uint SV_TYPE_WFW = 0x2000;
    public const uint SV_TYPE_SERVER_MFPN = 0x4000;
    public const uint SV_TYPE_SERVER_NT = 0x8000;
    public const uint SV_TYPE_POTENTIAL_BROWSER = 0x10000;
    public const uint SV_TYPE_BACKUP_BROWSER = 0x20000;
    public const uint SV_TYPE_MASTER_BROWSER = 0x40000;
    public const uint SV_TYPE_DOMAIN_MASTER = 0x80000;
    public const uint SV_TYPE_SERVER_OSF = 0x100000;
    public const uint SV_TYPE_SERVER_VMS = 0x200000;
    public const uint SV_TYPE_WINDOWS = 0x400000;
    public const uint SV_TYPE_DFS = 0x800000;
    public const uint SV_TYPE_CLUSTER_NT = 0x1000000;
    public const uint SV_TYPE_DCE = 0x10000000;
    public const uint SV_TYPE_ALTERNATE_XPORT = 0x20000000;
    public const uint SV_TYPE_LOCAL_LIST_ONLY = 0x40000000;
    /// <summary>
    /// With this top bit set the enumeration lists domains rather than servers.
    /// </summary>
    public const uint SV_TYPE_DOMAIN_ENUM = 0x80000000;
    /// <summary>
    /// Every bit is set, which matches servers of every type.
    /// </summary>
    public const uint SV_TYPE_ALL = 0xFFFFFFFF;

    // Service control codes and the controls a service accepts
    public const uint SERVICE_CONTROL_STOP = 1;
    /// <summary>
    /// Control codes are plain values sent one per call, while the SERVICE_ACCEPT values below are
    /// bits a service reports together.
    /// </summary>
    public const uint SERVICE_CONTROL_PAUSE = 2;
    public const uint SERVICE_CONTROL_CONTINUE = 3;
    public const uint SERVICE_CONTROL_INTERROGATE = 4;
    public const uint SERVICE_CONTROL_SHUTDOWN = 5;
    public const uint SERVICE_CONTROL_PARAMCHANGE = 6;
    public const uint SERVICE_CONTROL_NETBINDADD = 7;
    public const uint SERVICE_CONTROL_NETBINDREMOVE = 8;
    public const uint SERVICE_CONTROL_NETBINDENABLE = 9;
    public const uint SERVICE_CONTROL_NETBINDDISABLE = 10;
    public const uint SERVICE_ACCEPT_STOP = 0x1;
    /// <summary>
    /// One bit covers both pause and continue, since a service that can pause must also be able to
    /// resume.
    /// </summary>
    public const uint SERVICE_ACCEPT_PAUSE_CONTINUE = 0x2;
    public const uint SERVICE_ACCEPT_SHUTDOWN = 0x4;
    public const uint SERVICE_ACCEPT_PARAMCHANGE = 0x8;
    public const uint SERVICE_ACCEPT_NETBINDCHANGE = 0x10;

    // Service access rights
    public const uint SERVICE_QUERY_CONFIG = 0x1;
    /// <summary>
    /// Service rights are bits; requesting 0x5 allows both querying the configuration and querying
    /// the status.
    /// </summary>
    public const uint SERVICE_CHANGE_CONFIG = 0x2;
    public const uint SERVICE_QUERY_STATUS = 0x4;
    public const uint SERVICE_ENUMERATE_DEPENDENTS = 0x8;
    public const uint SERVICE_START = 0x10;
    public const uint SERVICE_STOP = 0x20;
    public const uint SERVICE_PAUSE_CONTINUE = 0x40;
    public const uint SERVICE_INTERROGATE = 0x80;
    public const uint SERVICE_USER_DEFINED_CONTROL = 0x100;
    /// <summary>
    /// 0xF01FF is the standard 0xF0000 plus 0x1FF for the nine service rights from 0x1 to 0x100.
    /// </summary>
    public const uint SERVICE_ALL_ACCESS = 0xF01FF;

    // Service control manager access rights
    public const uint SC_MANAGER_CONNECT = 0x1;
    /// <summary>
    /// Manager rights are bits; SC_MANAGER_ALL_ACCESS below is 0xF0000 plus 0x3F for the six rights
    /// from 0x1 to 0x20.
    /// </summary>
    public const uint SC_MANAGER_CREATE_SERVICE = 0x2;
    public const uint SC_MANAGER_ENUMERATE_SERVICE = 0x4;
    public const uint SC_MANAGER_LOCK = 0x8;
    public const uint SC_MANAGER_QUERY_LOCK_STATUS = 0x10;
    public const uint SC_MANAGER_MODIFY_BOOT_CONFIG = 0x20;
    public const uint SC_MANAGER_ALL_ACCESS = 0xF003F;

    // Service error control and recovery actions
    public const uint SERVICE_ERROR_IGNORE = 0;
    /// <summary>
    /// Error-control levels and recovery actions are plain codes, not bits.
    /// </summary>
    public const uint SERVICE_ERROR_NORMAL = 1;
    public const uint SERVICE_ERROR_SEVERE = 2;
    public const uint SERVICE_ERROR_CRITICAL = 3;
    public const uint SC_ACTION_NONE = 0;
    public const uint SC_ACTION_RESTART = 1;
    public const uint SC_ACTION_REBOOT = 2;
    public const uint SC_ACTION_RUN_COMMAND = 3;

    // Service start types
    public const uint SERVICE_BOOT_START = 0;
    /// <summary>
    /// Start types are codes 0 to 4; boot and system start apply only to drivers.
    /// </summary>
    public const uint SERVICE_SYSTEM_START = 1;
    public const uint SERVICE_AUTO_START = 2;
    public const uint SERVICE_DEMAND_START = 3;
    public const uint SERVICE_DISABLED = 4;

    // Service states (codes, not bits)
    public const uint SERVICE_STOPPED = 1;
    /// <summary>
    /// Service states are single codes: compare with equality, as 7 (paused) is not stopped plus
    /// running.
    /// </summary>
    public const uint SERVICE_START_PENDING = 2;
    public const uint SERVICE_STOP_PENDING = 3;
    public const uint SERVICE_RUNNING = 4;
    public const uint SERVICE_CONTINUE_PENDING = 5;
    public const uint SERVICE_PAUSE_PENDING = 6;
    public const uint SERVICE_PAUSED = 7;

    // Service types
    public const uint SERVICE_KERNEL_DRIVER = 0x1;
    /// <summary>
    /// The service type values are bits; the groups below are their unions.
    /// </summary>
    public const uint SERVICE_FILE_SYSTEM_DRIVER = 0x2;
    public const uint SERVICE_ADAPTER = 0x4;
    public const uint SERVICE_RECOGNIZER_DRIVER = 0x8;
    /// <summary>
    /// 0xB is 0x1, 0x2 and 0x8 together, the kernel, file system and recognizer drivers, without
    /// SERVICE_ADAPTER 0x4.
    /// </summary>
    public const uint SERVICE_DRIVER = 0xB;
    public const uint SERVICE_WIN32_OWN_PROCESS = 0x10;
    public const uint SERVICE_WIN32_SHARE_PROCESS = 0x20;
    /// <summary>
    /// 0x30 is own-process 0x10 and shared-process 0x20 together.
    /// </summary>
    public const uint SERVICE_WIN32 = 0x30;
    /// <summary>
    /// The interactive bit is added to a Win32 type, for example 0x110 for an interactive
    /// own-process service.
    /// </summary>
    public const uint SERVICE_INTERACTIVE_PROCESS = 0x100;

    // Share permissions and types
    public const uint ACCESS_READ = 0x1;
    /// <summary>
    /// Share permissions are bits; 0x7F grants all seven from ACCESS_READ to ACCESS_PERM.
    /// </summary>
    public const uint ACCESS_WRITE = 0x2;
    public const uint ACCESS_CREATE = 0x4;
    public const uint ACCESS_EXEC = 0x8;
    public const uint ACCESS_DELETE = 0x10;
    public const uint ACCESS_ATRIB = 0x20;
    public const uint ACCESS_PERM = 0x40;
    public const uint STYPE_DISKTREE = 0;
    public const uint STYPE_PRINTQ = 1;
    public const uint STYPE_DEVICE = 2;
    public const uint STYPE_IPC = 3;
    /// <summary>
    /// STYPE_SPECIAL sits in the top bit above the type codes 0 to 3, so an administrative disk
    /// share is 0x80000000 and IPC$ is 0x80000003; CShare.Refresh keeps this value whole in its
    /// ShareType.
    /// </summary>
    public const uint STYPE_SPECIAL = 0x80000000;

    // DsCrackNames formats
    public const uint DS_FQDN_1779_NAME = 1;
    /// <summary>
    /// These formats use the same numbers as EXTENDED_NAME_FORMAT: 1 is NameFullyQualifiedDN, 2
    /// NameSamCompatible, 3 NameDisplay and 6 NameUniqueId.
    /// </summary>
    public const uint DS_NT4_ACCOUNT_NAME = 2;
    public const uint DS_DISPLAY_NAME = 3;
    public const uint DS_UNIQUE_ID_NAME = 6;
}
