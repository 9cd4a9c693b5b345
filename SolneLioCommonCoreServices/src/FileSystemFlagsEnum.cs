/*
 * Capability bits a volume reports for its file system, tested with & to check one feature such as
 * compression, persistent ACLs or named streams.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum FileSystemFlagsEnum : uint {
    VolumeIsCompressed = Win32API.FILE_VOLUME_IS_COMPRESSED,
    UnicodeStoredOnDisk = Win32API.FILE_UNICODE_ON_DISK,
    PersistentACLs = Win32API.FILE_PERSISTENT_ACLS,
    FileEncryption = Win32API.FILE_SUPPORTS_ENCRYPTION,
    FileCompression = Win32API.FILE_FILE_COMPRESSION,
    CaseSensitive = Win32API.FILE_CASE_SENSITIVE_SEARCH,
    CaseIsPreserved = Win32API.FILE_CASE_PRESERVED_NAMES,
    VolumeQuotas = Win32API.FILE_VOLUME_QUOTAS,
    SupportsReparsePoints = Win32API.FILE_SUPPORTS_REPARSE_POINTS,
    SupportsObjectIDs = Win32API.FILE_SUPPORTS_OBJECT_IDS,
    ReadOnlyVolume = Win32API.FILE_READ_ONLY_VOLUME,
    NamedStreams = Win32API.FILE_NAMED_STREAMS,
    /// <summary>
    /// Unknown is zero, the value when the volume reports no capability bits.
    /// </summary>
    Unknown = 0
  }

}
