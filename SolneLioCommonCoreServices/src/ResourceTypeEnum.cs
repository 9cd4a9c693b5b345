/*
 * Network resource kinds for enumeration; Any asks for all kinds, while Disk and Print narrow the
 * result.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ResourceTypeEnum : uint {
    Any = Win32API.RESOURCETYPE_ANY,
    Disk = Win32API.RESOURCETYPE_DISK,
    Print = Win32API.RESOURCETYPE_PRINT,
    Reserved = Win32API.RESOURCETYPE_RESERVED,
    Unknown = Win32API.RESOURCETYPE_UNKNOWN,
  }
}
