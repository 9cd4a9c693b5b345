/*
 * Generic read, write, execute and all rights, which Windows maps to object-specific rights.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum GenericRightsEnum : uint {
    Read = Win32API.GENERIC_READ,
    Write = Win32API.GENERIC_WRITE,
    Execute = Win32API.GENERIC_EXECUTE,
    All = Win32API.GENERIC_ALL
  }
}
