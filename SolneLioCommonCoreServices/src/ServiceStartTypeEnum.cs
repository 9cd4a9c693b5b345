/*
 * When a service starts: at boot, at system start, automatically, on demand, or never when
 * Disabled.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceStartTypeEnum : uint {
    BootStart = Win32API.SERVICE_BOOT_START,
    SystemStart = Win32API.SERVICE_SYSTEM_START,
    AutoStart = Win32API.SERVICE_AUTO_START,
    DemandStart = Win32API.SERVICE_DEMAND_START,
    Disabled = Win32API.SERVICE_DISABLED    
  }
}
