/*
 * Access rights asked of the service control manager, combined with |; AllAccess covers every
 * other member, such as listing, locking and creating services.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceControlManagerAccessEnum : uint {
    AllAccess = Win32API.SC_MANAGER_ALL_ACCESS,
    Connect = Win32API.SC_MANAGER_CONNECT,
    CreateServiceW = Win32API.SC_MANAGER_CREATE_SERVICE,
    EnumerateService = Win32API.SC_MANAGER_ENUMERATE_SERVICE,
    Lock = Win32API.SC_MANAGER_LOCK,
    QueryLockStatus = Win32API.SC_MANAGER_QUERY_LOCK_STATUS,
    ModifyBootConfig = Win32API.SC_MANAGER_MODIFY_BOOT_CONFIG
  }

}
