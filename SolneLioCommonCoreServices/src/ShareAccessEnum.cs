/*
 * Share permission bits combined with |; FullControl is a literal mask, not built from the other
 * members.
 */
using System;

namespace SolneLio.Common.CoreServices
{
  [FlagsAttribute]
  public enum ShareAccessEnum : uint
  {
    Read = Win32API.ACCESS_READ,
    Write = Win32API.ACCESS_WRITE,
    Create = Win32API.ACCESS_CREATE,  
    Execute = Win32API.ACCESS_EXEC,
    Delete = Win32API.ACCESS_DELETE, 
    ModifyAttributes = Win32API.ACCESS_ATRIB,
    ModifyPermissions = Win32API.ACCESS_PERM,
    FullControl = 0x001F01FF, 
  }
}
