/*
 * File-specific access rights combined with the standard rights from AccessMaskEnum, so one value
 * can express a full permission set for a file.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum FileAccessEnum : uint {
    ExecuteFile = Win32API.FILE_EXECUTE,
    ReadData = Win32API.FILE_READ_DATA,
    ReadAttributes = Win32API.FILE_READ_ATTRIBUTES,
    ReadExtAttributes = Win32API.FILE_READ_EA,
    WriteData = Win32API.FILE_WRITE_DATA,
    AppendData = Win32API.FILE_APPEND_DATA,
    WriteAttributes = Win32API.FILE_WRITE_ATTRIBUTES,
    WriteExtAttributes = Win32API.FILE_WRITE_EA,
    DeleteChildObjects = Win32API.FILE_DELETE_CHILD,
    TakeOwnership = (uint)AccessMaskEnum.WriteOwner,
    ChangePermissions = (uint)AccessMaskEnum.WriteDAC,
    ReadPermissions = (uint)AccessMaskEnum.ReadControl,
    Delete = (uint)AccessMaskEnum.Delete,
    /// <summary>
    /// These three are fixed literal masks, not built from other members, so they do not track
    /// changes in Win32API.
    /// </summary>
    GenericRead = 0x00120089,
    GenericWrite = 0x00120116,
    GenericExecute = 0x001200A0,
    Synchronize = (uint)AccessMaskEnum.Synchronize,
    FullControl = Win32API.FILE_ALL_ACCESS,
  }
}
