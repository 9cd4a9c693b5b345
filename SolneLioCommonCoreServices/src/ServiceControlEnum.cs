/*
 * Control codes sent to a running service; each is one command such as stop, pause or interrogate,
 * and the net-bind codes tell it about binding changes.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceControlEnum : uint {
    Stop = Win32API.SERVICE_CONTROL_STOP,
    Pause = Win32API.SERVICE_CONTROL_PAUSE,
    Continue = Win32API.SERVICE_CONTROL_CONTINUE,
    /// <summary>
    /// Interrogate asks the service to report its current status.
    /// </summary>
    Interrogate = Win32API.SERVICE_CONTROL_INTERROGATE,
    Shutdown = Win32API.SERVICE_CONTROL_SHUTDOWN,
    ParamChange = Win32API.SERVICE_CONTROL_PARAMCHANGE,
    NetBindAdd = Win32API.SERVICE_CONTROL_NETBINDADD,
    NetBindRemove = Win32API.SERVICE_CONTROL_NETBINDREMOVE,
    NetBindEnable = Win32API.SERVICE_CONTROL_NETBINDENABLE,
    NetBindDisable = Win32API.SERVICE_CONTROL_NETBINDDISABLE
  }
}
