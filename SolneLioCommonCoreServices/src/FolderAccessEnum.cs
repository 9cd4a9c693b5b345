/*
 * Access rights named for folders, such as traverse, list and create children, plus the standard
 * rights taken from AccessMaskEnum.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum FolderAccessEnum : uint {
    TraverseFolder = Win32API.FILE_TRAVERSE,
    ListFolder = Win32API.FILE_LIST_DIRECTORY,
    ReadAttributes = Win32API.FILE_READ_ATTRIBUTES,
    ReadExtAttributes = Win32API.FILE_READ_EA,
    CreateFiles = Win32API.FILE_ADD_FILE,
    CreateFolders = Win32API.FILE_ADD_SUBDIRECTORY,
    WriteAttributes = Win32API.FILE_WRITE_ATTRIBUTES,
    WriteExtAttributes = Win32API.FILE_WRITE_EA,
    DeleteChildObjects = Win32API.FILE_DELETE_CHILD,
    TakeOwnership = (uint)AccessMaskEnum.WriteOwner,
    ChangePermissions = (uint)AccessMaskEnum.WriteDAC,
    ReadPermissions = (uint)AccessMaskEnum.ReadControl,
    Delete = (uint)AccessMaskEnum.Delete,
    /// <summary>
    /// These are the same fixed literal masks that FileAccessEnum uses, so folder and file generic
    /// rights agree by value.
    /// </summary>
    GenericRead = 0x00120089,
    GenericWrite = 0x00120116,
    GenericExecute = 0x001200A0,
    Synchronize = (uint)AccessMaskEnum.Synchronize,
    /// <summary>
    /// FullControl is the whole file access mask.
    /// </summary>
    FullControl = Win32API.FILE_ALL_ACCESS,
  }
}
