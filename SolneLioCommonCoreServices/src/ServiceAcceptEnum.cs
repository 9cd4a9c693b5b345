/*
 * Controls a service reports it accepts, combined with |: stop, pause and continue, shutdown, and
 * parameter and binding changes.
 */
using System;

namespace SolneLio.Common.CoreServices {
  [FlagsAttribute]
  public enum ServiceAcceptEnum : uint {
    Stop = Win32API.SERVICE_ACCEPT_STOP,
    PauseContinue = Win32API.SERVICE_ACCEPT_PAUSE_CONTINUE,
    Shutdown = Win32API.SERVICE_ACCEPT_SHUTDOWN,
    ParamChange = Win32API.SERVICE_ACCEPT_PARAMCHANGE,
    NetBindChange = Win32API.SERVICE_ACCEPT_NETBINDCHANGE   
  }
}
