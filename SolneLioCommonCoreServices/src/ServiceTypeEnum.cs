/*
 * Service and driver kinds; Driver and Win32 group related kinds, and InteractiveProcess is a
 * modifier bit.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceTypeEnum : uint {
    KernelDriver = Win32API.SERVICE_KERNEL_DRIVER,
    FileSystemDriver = Win32API.SERVICE_FILE_SYSTEM_DRIVER,
    Adapter = Win32API.SERVICE_ADAPTER,
    RecognizerDriver = Win32API.SERVICE_RECOGNIZER_DRIVER,
    Driver = Win32API.SERVICE_DRIVER,
    Win32OwnProcess = Win32API.SERVICE_WIN32_OWN_PROCESS,
    Win32ShareProcess = Win32API.SERVICE_WIN32_SHARE_PROCESS,
    Win32 = Win32API.SERVICE_WIN32,
    InteractiveProcess = Win32API.SERVICE_INTERACTIVE_PROCESS,
    /// <summary>
    /// All ORs together every member above, so a filter using All matches any service type.
    /// </summary>
    All = Win32OwnProcess | Win32ShareProcess | Win32 | InteractiveProcess | Adapter | Driver | FileSystemDriver | KernelDriver | RecognizerDriver,
  }

}
