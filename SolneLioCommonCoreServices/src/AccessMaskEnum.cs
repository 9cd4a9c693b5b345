/*
 * Standard access-right bits common to securable objects; the file, folder and rights-mask enums
 * build on them.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum AccessMaskEnum : uint {
    Delete = Win32API.DELETE,
    ReadControl = Win32API.READ_CONTROL,
    WriteDAC = Win32API.WRITE_DAC,
    WriteOwner = Win32API.WRITE_OWNER,
    Synchronize = Win32API.SYNCHRONIZE
  }
}
