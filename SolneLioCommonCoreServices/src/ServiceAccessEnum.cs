/*
 * Access rights requested on a service handle; members combine with | so a caller asks only for
 * what a call needs.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceAccessEnum : uint {
    NotDefined = 0,
    /// <summary>
    /// AllAccess already includes every specific right below it.
    /// </summary>
    AllAccess = Win32API.SERVICE_ALL_ACCESS,
    ChangeConfig = Win32API.SERVICE_CHANGE_CONFIG,
    EnumerateDependents = Win32API.SERVICE_ENUMERATE_DEPENDENTS,
    Interrogate = Win32API.SERVICE_INTERROGATE,
    PauseContinue = Win32API.SERVICE_PAUSE_CONTINUE,
    QueryConfig = Win32API.SERVICE_QUERY_CONFIG,
    QueryStatus = Win32API.SERVICE_QUERY_STATUS,   
    Start = Win32API.SERVICE_START,
    Stop = Win32API.SERVICE_STOP,
    UserDefinedControl = Win32API.SERVICE_USER_DEFINED_CONTROL
  }
}
